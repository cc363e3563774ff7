using System;

namespace WelroNia.WebDAV.Models
{
	/// <summary>
	/// One user an entry is shared with.
	/// </summary>
	public class SharingInfo
	{
		public string UserName { get; set; }

		public string FullName { get; set; }

		public string Mail { get; set; }

		public DateTime InvitedOn { get; set; }

		public string Rights { get; set; }
	}
}
