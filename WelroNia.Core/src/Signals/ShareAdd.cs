/*
 * Share signal that adds the user named in UserName, with a notification flag.
 */
using WelroNia.WebDAV.Models;

namespace WelroNia.Core.Signals
{
	public sealed class ShareAdd : ShareEntry
	{
		public ShareAdd(DomainEntry domain, string relativePath, string fileName) : base(domain, relativePath, fileName)
		{
		}

		public string UserName
		{
			get;
			set;
		}
		public bool SendNotification
		{
			get;
			set;
		}
	}
}
