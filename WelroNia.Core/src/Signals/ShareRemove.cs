/*
 * Share signal removing access for the user named in the settable UserName.
 */
using WelroNia.WebDAV.Models;

namespace WelroNia.Core.Signals
{
	public sealed class ShareRemove : ShareEntry
	{
		public ShareRemove(DomainEntry domain, string relativePath, string fileName) : base(domain, relativePath, fileName)
		{
		}

		public string UserName
		{
			get;
			set;
		}
	}
}
