/*
 * Base signal for operations on one remote entry. The domain, folder path and entry name are fixed
 * at construction, while IsFolder stays settable.
 */
using WelroNia.WebDAV.Models;
using Mobile.Signaling.Base;

namespace WelroNia.Core.Signals.EntryAware
{
	public class EntryAwareSignal : BaseSignal
	{
		public EntryAwareSignal(DomainEntry domain, string relativePath, string fileName)
		{
			Domain = domain;
			RelativePath = relativePath;
			FileName = fileName;
		}

		public DomainEntry Domain
		{
			get;
			private set;
		}

		public string RelativePath
		{
			get;
			private set;
		}

		public string FileName
		{
			get;
			private set;
		}
		
		public bool IsFolder
		{
			get;
			set;
		}
	}
}
