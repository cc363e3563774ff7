/*
 * Signal naming the domain to remove; the domain is fixed at construction.
 */
using WelroNia.WebDAV.Models;
using Mobile.Signaling.Base;

namespace WelroNia.Core.Signals
{
	public sealed class RemoveDomain : BaseSignal
	{
		public RemoveDomain(DomainEntry domain)
		{
			Domain = domain;
		}

		public DomainEntry Domain
		{
			get;
			private set;
		}
	}
}
