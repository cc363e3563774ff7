namespace WelroNia.WebDAV.Models
{
	/// <summary>
	/// A former content of a file, named by the server's version id.
	/// </summary>
	public class VersionInfo : FileSystemEntry
	{
		public string Id { get; set; }
	}
}
