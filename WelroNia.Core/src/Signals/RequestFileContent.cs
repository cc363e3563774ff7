/*
 * Signal asking for a remote file's content by domain and path; IsPersistentDownload is a settable
 * flag beside them.
 */
using WelroNia.WebDAV.Models;
using Mobile.Signaling.Base;

namespace WelroNia.Core.Signals
{
	public sealed class RequestFileContent : BaseSignal
	{
		public RequestFileContent(DomainEntry domain, string relativePath)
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

		public bool IsPersistentDownload { get; set; }
	}
}
