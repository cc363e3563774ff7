/*
 * Entry-aware signal to send an entry to a mail address, with a settable period, message and
 * notification flag.
 */
using WelroNia.WebDAV.Models;
using Mobile.Signaling.Base;

namespace WelroNia.Core.Signals
{
	public class SendEntry : EntryAware.EntryAwareSignal
	{
		public SendEntry(DomainEntry domain, string relativePath, string fileName) : base(domain, relativePath, fileName)
		{
		}

		public SendEntryPeriod Period { get; set; }

		public string Mail { get; set; }

		public string Message { get; set; }

		public bool SendNotification { get; set; }
	}
}
