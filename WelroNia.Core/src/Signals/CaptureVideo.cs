/*
 * Signal requesting a video capture tied to a domain and a relative path, both set once by the
 * constructor.
 */
using WelroNia.WebDAV.Models;
using Mobile.Signaling.Base;

namespace WelroNia.Core.Signals
{
	public class CaptureVideo : BaseSignal
	{
		public CaptureVideo(DomainEntry domain, string relativePath)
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
	}
}
