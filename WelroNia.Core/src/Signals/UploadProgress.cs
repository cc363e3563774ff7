/*
 * Signal carrying an integer upload progress value that is fixed when the signal is constructed.
 */
namespace WelroNia.Core.Signals
{
    using Mobile.Signaling.Base;

    public sealed class UploadProgress : BaseSignal
    {
        public UploadProgress(int progress)
        {
            this.Progress = progress;
        }

        public int Progress { get; private set; }
    }
}
