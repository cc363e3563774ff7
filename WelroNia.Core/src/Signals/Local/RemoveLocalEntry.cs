/*
 * Signal to remove a local entry; it adds nothing to its base.
 */
namespace WelroNia.Core.Signals.Local
{
	public class RemoveLocalEntry : LocalEntryAwareSignal
	{
		public RemoveLocalEntry(string relativePath, string fileName, bool isFolder) : base(relativePath, fileName, isFolder)
		{
		}
	}
}
