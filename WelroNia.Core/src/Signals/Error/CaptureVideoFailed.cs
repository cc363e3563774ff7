/*
 * Exception-based error signal for video capture whose message comes from the exception.
 */
using System;

namespace WelroNia.Core.Signals.Error
{
	public class CaptureVideoFailed : ExceptionBasedError
	{
		public CaptureVideoFailed(Exception exception) : base(exception)
		{
		}
	}
}
