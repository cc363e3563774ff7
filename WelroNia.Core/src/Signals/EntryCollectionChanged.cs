/*
 * Signal announcing changed entries, holding a read-only reference to the signal that triggered
 * the change.
 */
using Mobile.Signaling.Base;

namespace WelroNia.Core.Signals
{
	public sealed class EntryCollectionChanged : BaseSignal
	{
		public EntryCollectionChanged(BaseSignal changeInitiatorSignal)
		{
			ChangeInitiatorSignal = changeInitiatorSignal;
		}

		public BaseSignal ChangeInitiatorSignal
		{
			get;
			private set;
		}
	}
}
