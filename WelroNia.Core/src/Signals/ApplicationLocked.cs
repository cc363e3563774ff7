/*
 * Data-less signal that SecurityManager.LockApplication sends after repeated wrong PINs.
 */
using Mobile.Signaling.Base;

namespace WelroNia.Core.Signals
{
	public sealed class ApplicationLocked : BaseSignal
	{
	}
}
