/*
 * Entry-aware base for sharing signals; Sharing is a settable array of SharingInfo.
 */
using WelroNia.WebDAV.Models;
using Mobile.Signaling.Base;

namespace WelroNia.Core.Signals
{
	public class ShareEntry : EntryAware.EntryAwareSignal
	{
		public ShareEntry(DomainEntry domain, string relativePath, string fileName) : base(domain, relativePath, fileName)
		{
		}

		public SharingInfo[] Sharing
		{
			get;
			set;
		}
	}
}
