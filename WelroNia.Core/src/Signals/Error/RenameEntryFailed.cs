/*
 * Error signal wrapping a failed RenameEntry. For FileName a.txt and RelativePath docs it reads
 * "Rename of the file a.txt [docs] failed".
 */
namespace WelroNia.Core.Signals.Error
{
	public sealed class RenameEntryFailed : BaseError
	{
		public RenameEntryFailed(RenameEntry signal)
		{
			Signal = signal;
		}

		public RenameEntry Signal
		{
			get;
			private set;
		}

		public override string ErrorMessage
		{
			get
			{
				return string.Format("Rename of the file {0} [{1}] failed", Signal.FileName, Signal.RelativePath);
			}
		}
	}
}
