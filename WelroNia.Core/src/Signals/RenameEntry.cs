/*
 * Remote rename signal; the current name stays in FileName and the target name goes in
 * NewFileName, both fixed at construction.
 */
using WelroNia.Core.Signals.EntryAware;
using WelroNia.WebDAV.Models;

namespace WelroNia.Core.Signals
{
	public sealed class RenameEntry : EntryAwareSignal
	{
		public RenameEntry(DomainEntry domain, string relativePath, string fileName, string newFileName) : base(domain, relativePath, fileName)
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
