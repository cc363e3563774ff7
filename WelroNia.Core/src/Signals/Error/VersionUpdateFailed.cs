/*
 * Error signal wrapping a version request, typed as EntryVersionAwareSignal. Its message names
 * that request's file and path.
 */
namespace WelroNia.Core.Signals.Error
{
	public class VersionUpdateFailed : BaseError
	{
		public VersionUpdateFailed(EntryVersionAwareSignal signal)
		{
			Signal = signal;
		}

		public EntryVersionAwareSignal Signal
		{
			get;
			private set;
		}

		public override string ErrorMessage
		{
			get
			{
				return string.Format("Failed to update Versions for {0} at {1}", Signal.FileName, Signal.RelativePath);
			}
		}
	}
}
