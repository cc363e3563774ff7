using System;
using System.IO;
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using WelroNia.Client.Android.Services;
using WelroNia.Core.Signals;
using Mobile.Signaling;
using Mobile.Signaling.Attributes;

namespace WelroNia.Client.Android
{
    /// <summary>
    /// NoHistory drops this screen from the back stack once it is left, so returning always goes to
    /// the screen before it.
    /// </summary>
    [Activity(Label = "@string/ApplicationTitle", Theme = "@style/CustomTheme", NoHistory = true, ConfigurationChanges = ConfigChanges.Orientation)]
    public class PhotoUploadingActivity : BaseActivity
    {
        /// <summary>
        /// Static state survives activity recreation; listeners are static and reach the live
        /// screen only through ActivityContext.
        /// </summary>
        private static ShowPhotoUploadingProgress ShowPhotoUploadingProgressSignal;
        private static ProgressBar progressBarUploading;
        private static DateTime lastCheckDate;
        private static bool _isSyncAllowed = true;
        private static Action dl;

        [SignalListener(ExecutionStage.OnSuccess)]
        private static void ShowMessage(UploadingComplete signal)
        {
            // Both fields being non-null means progress was announced and this screen has been
            // created, so completion or failure is acted on only while uploading is shown.
            if (ShowPhotoUploadingProgressSignal != null && progressBarUploading != null)
            {
                // Stores the time captured in OnCreate, so the next check dates from when this
                // upload began.
                PhotoUploadAgentService.SetLastCheckdate(ActivityContext, ActivityContext.Application, lastCheckDate);
                // Acted on once: a later Cancel finds no finished run's domain to cancel.
                ClearRunState();
                string resLimitReached = ActivityContext.Resources.GetString(Resource.String.LimitReached);
                ShowMessage(ActivityContext, ActivityContext.Resources.GetString(Resource.String.Uploaded), resLimitReached, () => Engine.SignalDispatcher.SendSignal<ShowDomains>());
            }
        }

        /// <summary>
        /// Runs before the event so the stored signal is in place when the view is refreshed or the
        /// activity is started.
        /// </summary>
        [SignalListener(ExecutionStage.BeforeSignal)]
        private static void ShowProgress(ShowPhotoUploadingProgress signal)
        {
            ShowPhotoUploadingProgressSignal = signal;

            UpdateCurrentActivityView();
        }

        /// <summary>
        /// Refreshes the screen if it is current, otherwise starts it, and OnCreate then begins the
        /// upload.
        /// </summary>
        private static void UpdateCurrentActivityView()
        {
            if (ActivityContext is PhotoUploadingActivity ctx)
            {
                ctx.UpdateView();
            }
            else
            {
                ActivityContext.StartActivity(typeof(PhotoUploadingActivity));
            }
        }

        [SignalListener(ExecutionStage.OnSuccess)]
        private static void UploadProgressListener(UploadProgress signal)
        {
            if (ShowPhotoUploadingProgressSignal != null && progressBarUploading != null)
            {
                progressBarUploading.Progress = signal.Progress;
            }
        }

        [SignalListener(ExecutionStage.BeforeSignal)]
        private static void WifiUnavailableListener(WifiUnavailable signal)
        {
            // Stays false until the screen is left or a run's completion is acted on, so the
            // warning persists across later progress signals.
            _isSyncAllowed = false;

            UpdateCurrentActivityView();
        }

        /// <summary>
        /// Catcher stage: a failed UploadFile leaves the screen, but only while uploading is being
        /// shown.
        /// </summary>
        [SignalListener(ExecutionStage.OnFail)]
        private static void UploadFileFailedListener(UploadFile signal)
        {
            if (ShowPhotoUploadingProgressSignal != null && progressBarUploading != null)
            {
                GoBack();
            }
        }

        protected void UpdateView()
        {
            TextView tvwPhoneFolderValue = FindViewById<TextView>(Resource.Id.tvw_photo_uploading_phone_folder_value);

            // Domain is read only when Photo is set; before the first progress signal the name and
            // folder keep their layout values.
            if (ShowPhotoUploadingProgressSignal != null && ShowPhotoUploadingProgressSignal.Photo != null)
            {
                TextView tvwPhotoName = FindViewById<TextView>(Resource.Id.tvw_photo_uploading_photo_name);
                tvwPhotoName.Text = Path.GetFileName(ShowPhotoUploadingProgressSignal.Photo.Name);
                tvwPhoneFolderValue.Text = ShowPhotoUploadingProgressSignal.Domain.Domain;
            }

            TextView tvwWarning = FindViewById<TextView>(Resource.Id.tvw_photo_uploading_warning);
            // The warning and the upload details are mutually exclusive: without Wi-Fi only the
            // warning shows.
            tvwWarning.Visibility = _isSyncAllowed ? ViewStates.Gone : ViewStates.Visible;

            TextView tvwPhoneFolder = FindViewById<TextView>(Resource.Id.tvw_photo_uploading_phone_folder);
            TextView tvwUploading = FindViewById<TextView>(Resource.Id.tvw_photo_uploading);

            tvwUploading.Visibility = _isSyncAllowed ? ViewStates.Visible : ViewStates.Gone;
            tvwPhoneFolder.Visibility = _isSyncAllowed ? ViewStates.Visible : ViewStates.Gone;
            tvwPhoneFolderValue.Visibility = _isSyncAllowed ? ViewStates.Visible : ViewStates.Gone;
            progressBarUploading.Visibility = _isSyncAllowed ? ViewStates.Visible : ViewStates.Gone;

            TextView tvwAutomatedBackup = FindViewById<TextView>(Resource.Id.tvw_photo_automated_backup);
            tvwAutomatedBackup.Visibility = _isSyncAllowed ? ViewStates.Visible : ViewStates.Gone;
        }

        protected override void OnCreate(global::Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.PhotoUploadingActivity);

            var btnCancel = FindViewById<Button>(Resource.Id.btn_photo_uploading_cancel);
            btnCancel.Click += CancelClick;

            TextView tvwWarning = FindViewById<TextView>(Resource.Id.tvw_photo_uploading_warning);
            tvwWarning.Visibility = _isSyncAllowed ? ViewStates.Gone : ViewStates.Visible;

            // The bar is kept static so the static progress listener can update it without an
            // activity instance.
            progressBarUploading = FindViewById<ProgressBar>(Resource.Id.photo_uploading_progress_bar);
            progressBarUploading.Progress = 0;

            // Captured before the upload starts and saved only on completion.
            lastCheckDate = DateTime.Now;

            Engine.UploadPhotos();
        }

        private void CancelClick(object sender, EventArgs eventArgs)
        {
            // Only a progress signal names a domain with a transfer to cancel; before the first one
            // nothing is being sent. The state is cleared first, as Back clears it, so the cancelled
            // run's completion is not acted on.
            var progress = ShowPhotoUploadingProgressSignal;
            ClearRunState();
            if (progress != null)
            {
                Engine.OnCancelTransfer(new CancelTransfer(progress.Domain));
            }

            KillApp();
        }

        /// <summary>
        /// Clears the state GoBack clears, then leaves through the base Back: GoBack would send Back
        /// to the current screen, this one, again.
        /// </summary>
        public override void OnBackPressed()
        {
            ClearRunState();

            base.OnBackPressed();
        }

        private static void GoBack()
        {
            ClearRunState();

            ActivityContext.OnBackPressed();
        }

        /// <summary>
        /// Clearing the signal makes the completion, progress and failure listeners ignore later
        /// signals until a new progress signal arrives; the Wi-Fi warning goes with the run.
        /// </summary>
        private static void ClearRunState()
        {
            ShowPhotoUploadingProgressSignal = null;
            _isSyncAllowed = true;
        }
    }
}
