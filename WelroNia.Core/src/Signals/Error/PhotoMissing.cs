/*
 * Error signal naming a missing photo; PhotoName is inserted into a fixed English message.
 */
namespace WelroNia.Core.Signals.Error
{
	public sealed class PhotoMissing : BaseError
	{
		public PhotoMissing(string photoName)
		{
			PhotoName = photoName;
		}

		public string PhotoName
		{
			get;
			private set;
		}

		public override string ErrorMessage
		{
			get
			{
				return string.Format("The photo {0} is missing. Perhaps is was deleted.", PhotoName);
			}
		}
	}
}
