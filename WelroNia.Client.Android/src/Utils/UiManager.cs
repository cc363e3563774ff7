using System;
using System.Runtime.ExceptionServices;
using System.Threading;
using Mobile.Signaling.Interfaces;

namespace WelroNia.Client.Android.Utils
{
	/// <summary>
	/// Runs the dispatcher's sync listeners on the UI thread and waits for them; on the UI thread
	/// itself they run at once.
	/// </summary>
	public class UiManager : IUIManager
	{
		private readonly BaseActivity _context;

		public UiManager(BaseActivity context)
		{
			_context = context;
		}

		public void Sync(Action action)
		{
			Sync<object>(() =>
			{
				action();
				return null;
			});
		}

		public TResult Sync<TResult>(Func<TResult> action)
		{
			var result = default(TResult);
			Exception error = null;
			using (var done = new ManualResetEventSlim(false))
			{
				_context.RunOnUiThread(() =>
				{
					try
					{
						result = action();
					}
					catch (Exception e)
					{
						error = e;
					}
					finally
					{
						done.Set();
					}
				});
				done.Wait();
			}
			if (error != null)
			{
				ExceptionDispatchInfo.Capture(error).Throw();
			}
			return result;
		}
	}
}
