/*
 * Signal with no data, whose type alone asks the app to terminate.
 */
namespace WelroNia.Core.Signals
{
    using Mobile.Signaling.Base;

    public class TerminateApp : BaseSignal { }
}
