/*
 * Signal offering domains to choose from, along with the current choice and a cell-data flag.
 */
using System.Collections.Generic;
using WelroNia.WebDAV.Models;
using Mobile.Signaling.Base;

namespace WelroNia.Core.Signals
{
	public class SelectDomains : BaseSignal
	{
		public SelectDomains(IEnumerable<DomainEntry> domains, IEnumerable<DomainEntry> selectedDomains, bool useCell)
		{
			Domains = domains;
			// The selection is copied into a new list, so edits to SelectedDomains leave the
			// caller's sequence alone; a null argument throws.
			SelectedDomains = new List<DomainEntry>(selectedDomains);
			UseCell = useCell;
		}

		public IEnumerable<DomainEntry> Domains
		{
			get;
			private set;
		}

		public ICollection<DomainEntry> SelectedDomains
		{
			get;
			private set;
		}

		public bool UseCell
		{
			get;
			set;
		}
	}
}
