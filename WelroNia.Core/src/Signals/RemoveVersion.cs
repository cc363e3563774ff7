/*
 * Version signal asking to remove the given version of a file; it adds nothing to its base.
 */
using WelroNia.WebDAV.Models;

namespace WelroNia.Core.Signals
{
	public class RemoveVersion : EntryVersionAwareSignal
	{
		public RemoveVersion(DomainEntry domain, string relativePath, string fileName, VersionInfo version) : base(domain, relativePath, fileName, version)
		{
		}
	}
}
