/*
 * Abstract base for error signals; each subclass supplies its ErrorMessage text.
 */
using Mobile.Signaling.Base;

namespace WelroNia.Core.Signals.Error
{
	public abstract class BaseError : BaseSignal
	{
		public abstract string ErrorMessage
		{
			get;
		}
	}
}
