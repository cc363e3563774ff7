/*
 * Launches the app: shows the splash layout, then on a background thread waits 100 ms, runs
 * InitApp and starts the engine. NoHistory keeps the splash screen out of the back stack.
 */
using System.Threading;
using Android.App;

namespace WelroNia.Client.Android
{
    [Activity(MainLauncher = true, NoHistory = true, Theme = "@style/Theme.Splash")]
    public class SplashActivity : BaseActivity
    {
        /// <summary>
        /// Milliseconds, as passed to Thread.Sleep.
        /// </summary>
        private const int SplashDuration = 100;

        protected override void OnCreate(global::Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            try
            {
                SetContentView(Resource.Layout.Splash);
            }
            catch (System.Exception ex)
            {
                throw;
            }
            // Started on a separate thread so OnCreate returns and the splash layout can draw
            // while initialization runs.
            var thread = new Thread(() =>
                {
                    Thread.Sleep(SplashDuration);
                    InitApp();
                    Engine.Run();
                });
            thread.Start();
        }
    }
}
