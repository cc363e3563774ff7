/*
 * Base signal for an operation on a local entry. The path and name are fixed at construction,
 * while IsFolder can be changed afterwards.
 */
using Mobile.Signaling.Base;

namespace WelroNia.Core.Signals.Local
{
	public class LocalEntryAwareSignal : BaseSignal
	{
		public LocalEntryAwareSignal(string relativePath, string entryName, bool isFolder)
		{
			EntryName = entryName;
			IsFolder = isFolder;
			RelativePath = relativePath;
		}

		public string RelativePath
		{
			get;
			private set;
		}

		public string EntryName
		{
			get;
			private set;
		}

		public bool IsFolder
		{
			get;
			set;
		}
	}
}
