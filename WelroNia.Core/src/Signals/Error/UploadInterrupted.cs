/*
 * Exception-based error signal for an interrupted upload that reports the exception's message.
 */
using System;

namespace WelroNia.Core.Signals.Error
{
	public sealed class UploadInterrupted : ExceptionBasedError
	{
		public UploadInterrupted(Exception exception) : base(exception)
		{
		}
	}
}
