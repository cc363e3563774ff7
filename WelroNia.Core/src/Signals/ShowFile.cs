/*
 * Signal to show a named file. IsPersisted defaults to true and can still be changed after
 * construction, unlike FileName.
 */
namespace WelroNia.Core.Signals
{
    using Mobile.Signaling.Base;

    public sealed class ShowFile : BaseSignal
    {
        public string FileName { get; private set; }

        public ShowFile(string fileName, bool isPersisted = true)
        {
            this.FileName = fileName;
            this.IsPersisted = isPersisted;
        }

        public bool IsPersisted { get; set; }
    }
}
