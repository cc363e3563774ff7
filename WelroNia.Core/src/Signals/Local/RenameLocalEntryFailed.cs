/*
 * Error signal wrapping a failed local rename. Its message uses the request's EntryName, the name
 * before renaming.
 */
using WelroNia.Core.Signals.Error;

namespace WelroNia.Core.Signals.Local
{
	public sealed class RenameLocalEntryFailed : BaseError
	{
		public RenameLocalEntryFailed(RenameLocalEntry signal)
		{
			Signal = signal;
		}

		public RenameLocalEntry Signal
		{
			get;
			private set;
		}

		public override string ErrorMessage
		{
			get
			{
				return string.Format("Rename of the file {0} failed", Signal.EntryName);
			}
		}
	}
}
