using System;

namespace WelroNia.WebDAV.Models
{
	/// <summary>
	/// A file or folder of a listing, on the server or in local storage.
	/// </summary>
	public class FileSystemEntry
	{
		public string Name { get; set; }

		public bool IsFolder { get; set; }

		public long Size { get; set; }

		public DateTime CreationDate { get; set; }

		public SharingInfo[] Sharing { get; set; }

		public bool IsShared
		{
			get { return Sharing != null && Sharing.Length > 0; }
		}

		public VersionInfo[] Versions { get; set; }

		public bool HasVersions
		{
			get { return Versions != null && Versions.Length > 0; }
		}
	}
}
