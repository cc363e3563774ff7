/*
 * Shows an about screen with a localized label and the installed package's version name, and on
 * Back sends a ShowDomains signal through the shared engine.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using WelroNia.Core.Signals;

namespace WelroNia.Client.Android 
{
    [Activity (Label = "@string/ApplicationTitle", Theme="@style/CustomTheme")]
    public class AboutAppActivity : BaseActivity
    {
        protected override void OnCreate (Bundle bundle)
        {
            base.OnCreate (bundle);

            SetContentView (Resource.Layout.AboutAppLayout);
            var tvVersion = FindViewById<TextView>(Resource.Id.tvAboutAppVersion);
            var packageInfo = PackageManager.GetPackageInfo(PackageName, 0);
            var version = packageInfo.VersionName;
            tvVersion.Text = string.Format("{0} {1}", Resources.GetString(Resource.String.about_application), version);

        }

        public override void OnBackPressed()
        {
            // The base OnBackPressed is not called, so this activity is not finished here;
            // whatever handles the signal does the navigation.
            Engine.SignalDispatcher.SendSignal(new ShowDomains());
        }
    }
}
