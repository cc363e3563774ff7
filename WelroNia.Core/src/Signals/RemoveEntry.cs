/*
 * Entry-aware signal to remove one remote entry; RemoveEntryFailed takes it as its source.
 */
using WelroNia.Core.Signals.EntryAware;
using WelroNia.WebDAV.Models;

namespace WelroNia.Core.Signals
{
	public sealed class RemoveEntry : EntryAwareSignal
	{
		public RemoveEntry(DomainEntry domain, string relativePath, string fileName) : base(domain, relativePath, fileName)
		{
		}
	}
}
