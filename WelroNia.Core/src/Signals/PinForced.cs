/*
 * Data-less signal whose arrival is the whole message.
 */
using Mobile.Signaling.Base;

namespace WelroNia.Core.Signals
{
	public sealed class PinForced : BaseSignal
	{
	}
}
