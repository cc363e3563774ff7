/*
 * Signal with no data, whose type alone reports that Wi-Fi is unavailable.
 */
namespace WelroNia.Core.Signals
{
    using Mobile.Signaling.Base;

    public sealed class WifiUnavailable : BaseSignal
    {
    }
}
