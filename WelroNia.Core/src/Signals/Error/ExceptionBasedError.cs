/*
 * Error signal wrapping an exception. ErrorMessage reads Exception.Message, so the exception must
 * be non-null when it is read.
 */
using System;

namespace WelroNia.Core.Signals.Error
{
	public class ExceptionBasedError : BaseError
	{
		public ExceptionBasedError(Exception exception)
		{
			Exception = exception;
		}

		public Exception Exception
		{
			get;
			private set;
		}

		public override string ErrorMessage
		{
			get
			{
				return Exception.Message;
			}
		}
	}
}
