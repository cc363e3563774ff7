using WelroNia.WebDAV.Models;

namespace WelroNia.Client.Android.ViewModels
{
	/// <summary>
	/// The file whose versions are shown, with its server and folder.
	/// </summary>
	public class VersionsViewModel
	{
		public DomainEntry Domain { get; set; }

		public string Folder { get; set; }

		public FileSystemEntry Entry { get; set; }
	}
}
