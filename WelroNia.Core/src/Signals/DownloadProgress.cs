/*
 * Carries a download progress integer set at construction; no range is checked.
 */
using Mobile.Signaling.Base;

namespace WelroNia.Core.Signals
{
	public sealed class DownloadProgress : BaseSignal
	{
		public DownloadProgress(int progress)
		{
			Progress = progress;
		}

		public int Progress { get; private set; }
	}
}
