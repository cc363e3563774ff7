/*
 * Signal naming the domain whose transfer should be cancelled; the domain is fixed at
 * construction.
 */
using WelroNia.WebDAV.Models;
using Mobile.Signaling.Base;

namespace WelroNia.Core.Signals
{
	public sealed class CancelTransfer : BaseSignal
	{
		public CancelTransfer(DomainEntry domain)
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
