/*
 * Signal to show the domain list. The parameterless form passes false for OpenSingleDomain, and
 * Domains stays null until it is set.
 */
using System.Collections.Generic;
using WelroNia.WebDAV.Models;
using Mobile.Signaling.Base;

namespace WelroNia.Core.Signals
{
	public class ShowDomains : BaseSignal
	{
		public ShowDomains() : this(false)
		{
		}

		public ShowDomains(bool openSingleDomain)
		{
			OpenSingleDomain = openSingleDomain;
		}

		public bool OpenSingleDomain { get; set; }

		public IEnumerable<DomainEntry> Domains
		{
			get;
			set;
		}
	}
}
