/*
 * Signal with no data, whose type alone reports that uploading is complete.
 */
namespace WelroNia.Core.Signals
{
    using Mobile.Signaling.Base;

    public class UploadingComplete : BaseSignal{}
}
