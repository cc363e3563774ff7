/*
 * Local rename signal; the current name becomes EntryName and the new one is kept in NewFileName.
 */
namespace WelroNia.Core.Signals.Local
{
	public sealed class RenameLocalEntry : LocalEntryAwareSignal
	{
		public RenameLocalEntry(string relativePath, string fileName, string newFileName, bool isFolder) : base(relativePath, fileName, isFolder)
		{
			NewFileName = newFileName;
		}

		public string NewFileName
		{
			get;
			private set;
		}
	}
}
