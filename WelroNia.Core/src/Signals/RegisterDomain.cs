/*
 * Mutable signal carrying what is needed to register a domain, credentials included, plus an
 * authentication-error flag.
 */
using System;
using Mobile.Signaling.Base;

namespace WelroNia.Core.Signals
{
	public sealed class RegisterDomain : BaseSignal
	{
		public Guid Id
		{
			get;
			set;
		}

		public string Title
		{
			get;
			set;
		}

		public string Url
		{
			get;
			set;
		}
		
		public string UserName
		{
			get;
			set;
		}

		public string Password
		{
			get;
			set;
		}

		public bool IsAuthenticationError
		{
			get;
			set;
		}
	}
}
