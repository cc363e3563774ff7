/*
 * Version signal asking to restore the given version of a file; it adds nothing to its base.
 */
using WelroNia.WebDAV.Models;

namespace WelroNia.Core.Signals
{
	public class RestoreVersion : EntryVersionAwareSignal
	{
		public RestoreVersion(DomainEntry domain, string relativePath, string fileName, VersionInfo version):base(domain, relativePath, fileName, version)
		{
		}
	}
}
