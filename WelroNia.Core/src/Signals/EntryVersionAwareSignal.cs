/*
 * Entry signal about one file version. The version is fixed at construction, while Result is a
 * public settable array of versions.
 */
using WelroNia.Core.Signals.EntryAware;
using WelroNia.WebDAV.Models;

namespace WelroNia.Core.Signals
{
	public class EntryVersionAwareSignal : EntryAwareSignal
	{
		public EntryVersionAwareSignal(DomainEntry domain, string relativePath, string fileName, VersionInfo version) : base(domain, relativePath, fileName)
		{
			Version = version;
		}

		public VersionInfo Version
		{
			get;
			private set;
		}

		public VersionInfo[] Result
		{
			get;
			set;
		}
	}
}
