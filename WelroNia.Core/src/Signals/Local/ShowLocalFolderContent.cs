/*
 * Signal carrying a local folder's path and entries. The passed list reference is stored as is, so
 * later changes to that list show through.
 */
using System.Collections.Generic;
using WelroNia.WebDAV.Models;
using Mobile.Signaling.Base;

namespace WelroNia.Core.Signals.Local
{
	public class ShowLocalFolderContent : BaseSignal
	{
		public ShowLocalFolderContent(string relativePath, List<FileSystemEntry> entries)
		{
			RelativePath = relativePath;
			Entries = entries;
		}

		public string RelativePath
		{
			get;
			private set;
		}

		public List<FileSystemEntry> Entries
		{
			get;
			private set;
		}
	}
}
