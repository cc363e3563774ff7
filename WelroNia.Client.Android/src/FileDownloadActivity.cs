/*
 * Shows a progress screen for a single file download and returns the user to the file's parent
 * folder afterwards. A listener that runs before RequestFileContent stores the request in a static
 * property and starts this activity, and OnCreate uses it to show the file name and to publish the
 * progress bar in a static field. The static DownloadProgress listener writes into that bar.
 * Failure listeners, Back, Cancel and a return at 99% or more all go through GoBack, which
 * requests the parent folder or falls back to the domain list.
 */
namespace WelroNia.Client.Android
{
    using System;
    using System.IO;
    using global::Android.Graphics;
    using global::Android.App;
    using global::Android.Content;
    using global::Android.OS;
    using global::Android.Widget;
    using global::Android.Views;
    using Mobile.Signaling;
    using Mobile.Signaling.Attributes;
    using WelroNia.Core.Signals;

    [Activity(Label = "@string/ApplicationTitle", Theme = "@style/CustomTheme", NoHistory = true, ConfigurationChanges = global::Android.Content.PM.ConfigChanges.Orientation)]
    public class FileDownloadActivity : BaseActivity
    {
        /// <summary>
        /// Static so that the static progress listener can reach the bar of the current screen.
        /// </summary>
        private static ProgressBar progressBarDownloading;

        /// <summary>
        /// Set before the activity starts and read by OnCreate, CancelClick and GoBack.
        /// </summary>
        private static RequestFileContent RequestFileContentSignal { get; set; }

        [SignalListener(ExecutionStage.OnSuccess)]
        private static void FileProgressListener(DownloadProgress signal)
        {
            // The bar is missing until OnCreate assigns it, and once OnStart has disposed it.
            if (progressBarDownloading != null)
            {
                progressBarDownloading.Progress = signal.Progress;
            }
        }

        [SignalListener(ExecutionStage.OnFail)]
        private static void ShowFileFailedListener(ShowFile signal)
        {
            // Shows the error on the current screen and then navigates away through GoBack.
            BaseActivity.ShowMessage(BaseActivity.ActivityContext, "Error", "Error during download", null);
            GoBack();
        }

        [SignalListener(ExecutionStage.BeforeSignal)]
        private static void BeforeFileDownload(RequestFileContent signal)
        {
            RequestFileContentSignal = signal;
            BaseActivity.ActivityContext.StartActivity(typeof(FileDownloadActivity));
        }

        [SignalListener(ExecutionStage.OnFail)]
        private static void FileDownloadFailedListener(RequestFileContent signal)
        {
            // Acts on whichever activity is current; when that is this screen, its OnBackPressed
            // leads to GoBack.
            BaseActivity.ActivityContext.OnBackPressed();
        }

        [SignalListener(ExecutionStage.OnFail)]
        private static void DownloadProgressFailedListener(DownloadProgress signal)
        {
            GoBack();
        }

        protected override void OnResume()
        {
            base.OnResume();
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Coming back to this screen with progress at 99 or above releases the bar and leaves.
            // For example, progress 100 leaves the screen, while 98 keeps it open.
            if (progressBarDownloading != null && progressBarDownloading.Progress >= 99)
            {
                progressBarDownloading.Dispose();
                progressBarDownloading = null;
                GoBack();
            }
        }

        public override void OnBackPressed()
        {
            GoBack();
        }

        private static void GoBack()
        {
            if (RequestFileContentSignal == null)
            {
                Engine.ShowDomainsView(false);
                return;
            }

            // For example, "/Photos/a.jpg" gives parent "/Photos", and "/a.jpg" gives parent "/",
            // which requests the root folder.
            var parentFolder = new DirectoryInfo(RequestFileContentSignal.RelativePath).Parent;
            
            // Parent is null when RelativePath is itself the root, so there is no folder to return
            // to.
            if (parentFolder == null)
            {
                Engine.ShowDomainsView(false);
                return;
            }

            var signal = new RequestFolderContent(RequestFileContentSignal.Domain, parentFolder.FullName);
            Engine.SignalDispatcher.SendSignal(signal);
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.FileDownloadDialog);

            if (RequestFileContentSignal != null)
            {
                SetContentView(Resource.Layout.FileDownloadDialog);

                //SetText
                var downloadFileTitle = FindViewById<TextView>(Resource.Id.downloadFileTitle);
                // For example, "/Photos/a.jpg" is shown as "a.jpg".
                downloadFileTitle.Text = Path.GetFileName(RequestFileContentSignal.RelativePath);


                //progress bar
                progressBarDownloading = FindViewById<ProgressBar>(Resource.Id.downloadProgressBar);
                // Resets the shared bar so that the OnStart check does not see the value left over
                // from an earlier download.
                progressBarDownloading.Progress = 0;

                var buttonOk = FindViewById<Button>(Resource.Id.downloadButtonOk);
                // The button found by this id cancels the transfer.
                buttonOk.Click += CancelClick;
            }
        }

        protected void BindParameters()
        { }

        private void CancelClick(object sender, EventArgs eventArgs)
        {
            // CancelTransfer is sent only when there is a domain to name, but GoBack runs in every
            // case.
            if (RequestFileContentSignal != null && RequestFileContentSignal.Domain != null)
            {
                var cancelTransfer = new CancelTransfer(RequestFileContentSignal.Domain);
                Engine.SignalDispatcher.SendSignal(cancelTransfer);

                var buttonOk = FindViewById<Button>(Resource.Id.downloadButtonOk);
                // Disabled after the cancel signal is sent, so a second tap cannot send it again.
                buttonOk.Enabled = false;
            }

            GoBack();
        }
    }
}
