/*
 * Signal asking for a remote folder's listing. The domain and path are fixed, while Entries is a
 * settable list that stays null until assigned.
 */
using System.Collections.Generic;
using WelroNia.WebDAV.Models;
using Mobile.Signaling.Base;

namespace WelroNia.Core.Signals
{
	public sealed class RequestFolderContent : BaseSignal
	{
		public RequestFolderContent(DomainEntry domain, string relativePath)
		{
			Domain = domain;
			RelativePath = relativePath;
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

		public List<FileSystemEntry> Entries { get; set; }
	}
}
