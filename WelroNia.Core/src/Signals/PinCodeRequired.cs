/*
 * Signal SecurityManager sends to ask for the PIN. The responder fills Pin and sets WaitEvent to
 * release the blocked caller.
 */
using System.Threading;
using Mobile.Signaling.Base;

namespace WelroNia.Core.Signals
{
	public sealed class PinCodeRequired : BaseSignal
	{
		public PinCodeRequired(bool isNew = false)
		{
			IsNew = isNew;
		}

		public bool IsNew
		{
			get;
			private set;
		}

		public string Pin { get; set; }

		public string Message { get; set; }

		public ManualResetEvent WaitEvent { get; set; }
	}
}
