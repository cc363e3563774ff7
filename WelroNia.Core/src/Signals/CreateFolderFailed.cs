/*
 * Error signal for folder creation; its ErrorMessage is always an empty string.
 */
using WelroNia.Core.Signals.Error;

namespace WelroNia.Core.Signals
{
	public sealed class CreateFolderFailed : BaseError
	{
		public override string ErrorMessage
		{
			get
			{
				return string.Empty;
			}
		}
	}
}
