/*
 * Entry-aware signal to create a folder; the folder name is passed on as FileName.
 */
using WelroNia.Core.Signals.EntryAware;
using WelroNia.WebDAV.Models;

namespace WelroNia.Core.Signals
{
	public sealed class CreateFolder : EntryAwareSignal
	{
		public CreateFolder(DomainEntry domain, string relativePath, string folderName) : base(domain, relativePath, folderName)
		{
		}
	}
}
