/*
 * Common base for the app's activities. Its static members hold process-wide state: the
 * ApplicationEngine, the file system helper, focus and back flags, and one progress dialog.
 * ApplicationEngine.ActivityContext is kept pointing at the activity last created, started,
 * resumed or restarted. OnCreate and OnRestart send the user to the splash screen when
 * IsNeedRunFromSplash is set. Otherwise non-splash activities request a custom title, which
 * SetContentView later fills, and build the engine once.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Provider;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using WelroNia.Client.Android.Services;
using WelroNia.Client.Android.Utils;
using WelroNia.Client.Android.ViewModels;
using WelroNia.Core;
using WelroNia.Core.Signals;
using WelroNia.WebDAV.Models;
using Action = System.Action;
using ActivityFlags = Android.Content.ActivityFlags;

#endregion

namespace WelroNia.Client.Android
{
    public abstract class BaseActivity : Activity
    {
        /// <summary>
        /// InitApp creates the engine once per process and all activities share it; the private
        /// setter means only this class assigns it.
        /// </summary>
        public static ApplicationEngine Engine { get; private set; }

        protected static BaseActivity ActivityContext
        {
            get { return ApplicationEngine.ActivityContext; }
        }

        /// <summary>
        /// InitApp replaces this on every call, even when the engine already exists, and the engine
        /// was built with the instance current at its creation.
        /// </summary>
        internal static Utils.FileSystem FileSystem { get; set; }

        /// <summary>
        /// Written on every focus change; OnWindowFocusChanged uses isBackPressed to override a
        /// focus loss that follows Back.
        /// </summary>
        public static bool isWindowFocused = false;
        public static bool isMenuOpened = false;
        public static bool isBackPressed = false;
        protected bool isBroughtInBackground;

        /// <summary>
        /// Checked in OnCreate and OnRestart; RunSplashActivity clears it, so one setting causes a
        /// single redirect.
        /// </summary>
        public static bool IsNeedRunFromSplash;

        /// <summary>
        /// Only one dialog is tracked, so ShowLoading first dismisses the one still showing
        /// before it replaces the reference.
        /// </summary>
        private static ProgressDialog _progressDialog;

        public static void ShowLoading(BaseActivity context)
        {
            StopProgressDialog();
            // The dialog is bound to the given activity, and OnStop compares against that
            // activity.
            _progressDialog = new ProgressDialog(context, Resource.Style.Progress);
            _progressDialog.SetMessage(context.Resources.GetString(Resource.String.LoadingMessage));
            _progressDialog.Show();
        }

        protected override void OnStop()
        {
            base.OnStop();

            // Only this screen's own dialog: a screen it opened may already show its own.
            if (_progressDialog != null && _progressDialog.Context == this)
            {
                StopProgressDialog();
            }
        }

        protected void SetCustomTitle(int? titleResId = null)
        {
            if (!titleResId.HasValue)
                titleResId = Resource.String.ApplicationTitle;

            var title = FindViewById<TextView>(Resource.Id.ct_main_bar_title);
            // The title view exists only after the custom title layout is installed. The first
            // call installs it, which works only because OnCreate requested the CustomTitle
            // feature first.
            if (title == null)
            {
                Window.SetFeatureInt(WindowFeatures.CustomTitle, Resource.Layout.CustomTitleBarLayout);
                title = FindViewById<TextView>(Resource.Id.ct_main_bar_title);
            }

            // Comparing the text first skips SetText when the title already matches, for example
            // on a repeated SetContentView.
            if (!String.Equals(title.Text, Resources.GetString(titleResId.Value)))
            {
                title.SetText(titleResId.Value);
            }
        }

        public static void StopProgressDialog()
        {
            // The reference is kept after Dismiss, so OnStop can still match its Context and a
            // later call dismisses the same dialog again.
            if (_progressDialog != null)
            {
                _progressDialog.Dismiss();
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);

                // The base call comes first, as the platform requires; this activity then only
                // hands off to the splash screen.
                if (IsNeedRunFromSplash)
                {
                    RunSplashActivity();
                    return;
                }

                SetTitle(Resource.String.ApplicationTitle);
                ApplicationEngine.ActivityContext = this;

                if (!(this is SplashActivity))
                {
                    // RequestWindowFeature must run before any content is set, so it comes here,
                    // ahead of the SetContentView call subclasses make after base.OnCreate.
                    RequestWindowFeature(WindowFeatures.CustomTitle);
                    InitApp();
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        protected void RunSplashActivity()
        {
            IsNeedRunFromSplash = false;
            var intent = new Intent(this, typeof (SplashActivity));
            // ClearTop removes any activities above an existing splash instance in the task;
            // NewTask is set together with it.
            intent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask);
            StartActivity(intent);
        }

        public override void SetContentView(int layoutResId)
        {
            try
            {
                base.SetContentView(layoutResId);
                // The splash layout is left without the custom title.
                var splash = this is SplashActivity;
                if (!splash)
                {
                    SetCustomTitle();
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public override void OnWindowFocusChanged(bool hasFocus)
        {
            isWindowFocused = hasFocus;
            // A focus loss right after Back is treated as still focused, and the flag is consumed
            // so only that first loss is overridden.
            if (isBackPressed && !hasFocus)
            {
                isBackPressed = false;
                isWindowFocused = true;
            }
            base.OnWindowFocusChanged(hasFocus);
        }

        protected bool IsApplicationBroughtToBackground()
        {
            var am = (ActivityManager) GetSystemService(ActivityService);
            // Only the top task is requested. If its top activity belongs to another package, the
            // app counts as being in the background; an empty result returns false.
            IList<ActivityManager.RunningTaskInfo> taskInfo = am.GetRunningTasks(1);
            if (taskInfo.Any())
            {
                ComponentName componentInfo = taskInfo[0].TopActivity;
                if (!componentInfo.PackageName.Equals(PackageName))
                {
                    return true;
                }
            }
            return false;
        }

        protected override void OnResume()
        {
            ApplicationEngine.ActivityContext = this;
            base.OnResume();
        }

        protected override void OnRestart()
        {
            base.OnRestart();

            if (IsNeedRunFromSplash)
            {
                RunSplashActivity();
                return;
            }

            // Only this path both builds and runs the engine; OnCreate builds it but does not call
            // Run.
            if (Engine == null)
            {
                InitApp();
                Engine.Run();
            }
            ApplicationEngine.ActivityContext = this;
        }

        protected override void OnStart()
        {
            ApplicationEngine.ActivityContext = this;
            base.OnStart();
        }

        protected void InitApp()
        {
            FileSystem = new Utils.FileSystem(this);
            // The null check keeps a single engine per process, built with the first activity that
            // reaches this point.
            if (Engine == null)
            {
                Engine = new ApplicationEngine(
                    FileSystem,
                    this,
                    new AndroidInitializationVectorProvider(this));
            }
        }

        public Intent GetPhotoUploadAgentServiceIntent()
        {
            var result = new Intent(this, typeof(PhotoUploadAgentService));
            return result;
        }

        public static String GetApplicationName(Context context)
        {
            var stringId = context.ApplicationInfo.LabelRes;
            // With no label resource id (zero or less), the package name is returned instead of a
            // resource lookup.
            return stringId <= 0 ? context.ApplicationInfo.PackageName : context.Resources.GetString(stringId);
        }

        protected void ShowSimpleTextInputDialog(int titleResId, string editedValue, Action<string> onOkAction, Func<string, Context, string> onValidate = null)
        {
            var dialog = new FullScreenDialog(this, Resource.Layout.EditBoxDialog, Resource.Style.CustomDialogTheme, editedValue, onOkAction, onValidate);
            dialog.SetTitle(titleResId);
            dialog.Show();
        }

        public static void ShowMessage(Context context, string title, string message, Action onOkAction = null)
        {
            var dialog = new AlertDialog.Builder(context).Create();
            // The dialog is not cancelable, so only the OK button closes it; that button runs
            // onOkAction first and then dismisses.
            dialog.SetCancelable(false);
            dialog.SetTitle(title);
            dialog.SetMessage(message);
            dialog.SetButton(context.Resources.GetString(Resource.String.OkButton),
                (sender, args) =>
                {
                    var alertDialog = sender as Dialog;
                    if (alertDialog != null)
                    {
                        if (onOkAction != null)
                        {
                            onOkAction();
                        }
                        alertDialog.Dismiss();
                    }
                });
            dialog.Show();
        }

        public static void ShowMessage(Context context, string message)
        {
            ShowMessage(context, context.Resources.GetString(Resource.String.ApplicationTitle), message);
        }

        public static void KillApp()
        {
            // The whole task moves to the back, but only the current activity is finished; the
            // other activities and the static engine and flags remain.
            ActivityContext.MoveTaskToBack(true);

            ActivityContext.Finish();
        }
    }
}
