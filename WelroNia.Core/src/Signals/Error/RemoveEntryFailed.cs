/*
 * Error signal wrapping the failed RemoveEntry request; its message names the entry by that
 * request's FileName.
 */
namespace WelroNia.Core.Signals.Error
{
	public sealed class RemoveEntryFailed : BaseError
	{
		public RemoveEntryFailed(RemoveEntry signal)
		{
			Signal = signal;
		}

		public RemoveEntry Signal
		{
			get;
			private set;
		}

		public override string ErrorMessage
		{
			get
			{
				return string.Format("Entry {0} cannot be removed.", Signal.FileName);
			}
		}
	}
}
