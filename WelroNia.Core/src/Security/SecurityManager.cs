/*
 * Caches the PIN for five minutes from its last use. When no PIN is valid, it asks for one by
 * sending PinCodeRequired and blocking until that signal's WaitEvent is set. SecureStorage gets
 * its PINs from here.
 */
using System;
using WelroNia.Core.Signals;
using Mobile.Signaling;

namespace WelroNia.Core.Security
{
	public sealed class SecurityManager
	{
		private static readonly TimeSpan _PinLifeTime = TimeSpan.FromMinutes(5);

		private readonly SignalDispatcher _SignalDispatcher;
		private string _Pin;

		private DateTime _TimeStamp;

		public SecurityManager(SignalDispatcher signalDispatcher)
		{
			_SignalDispatcher = signalDispatcher;
		}

		public string GetPin(bool forceRenewal = false, string message = null)
		{
			// A fresh instance has no PIN, so the first call always prompts.
			if (forceRenewal || string.IsNullOrEmpty(_Pin) || DateTime.Now.Subtract(_TimeStamp) > _PinLifeTime)
			{
				var signal = new PinCodeRequired();
				if (message != null)
				{
					signal.Message = message;
				}
				signal.WaitEvent = new System.Threading.ManualResetEvent(false);
				_SignalDispatcher.SendSignal(signal, null, false);
				signal.WaitEvent.WaitOne();
				_Pin = signal.Pin;
				// Released once answered; the PIN screen then finds no WaitEvent to set.
				var waitEvent = signal.WaitEvent;
				signal.WaitEvent = null;
				waitEvent.Dispose();
			}
			// This is refreshed on every call, so the five minutes count from the last use, not
			// the last prompt.
			_TimeStamp = DateTime.Now;
			return _Pin;
		}

		public bool CheckTimeOut()
		{
			if (DateTime.Now.Subtract(_TimeStamp) > _PinLifeTime)
			{
				return true;
			}

			_TimeStamp = DateTime.Now;

			return false;
		}

		public void SetPin(string pin)
		{
			_Pin = pin;
			_TimeStamp = DateTime.Now;
		}

		public void LockApplication()
		{
			var applicationLocked = new ApplicationLocked();
			_SignalDispatcher.SendSignal(applicationLocked, null, false);
		}
	}
}
