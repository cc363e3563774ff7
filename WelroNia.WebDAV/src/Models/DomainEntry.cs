using System;

namespace WelroNia.WebDAV.Models
{
	/// <summary>
	/// A stored server account: its id, the title the user gave it and the server's host.
	/// </summary>
	public class DomainEntry
	{
		public Guid Id { get; set; }

		public string Title { get; set; }

		public string Domain { get; set; }
	}
}
