/*
 * Shows a progress screen for one file upload, driven by static signal listeners rather than by
 * the activity's own lifecycle. BeforeUploadFile stores the pending UploadFile signal and starts
 * the screen. UploadProgressListener then moves the shared progress bar and reopens the screen if
 * the user has left it. OnUploadEnded or a cancel clears the stored signal. A finished upload also
 * refreshes the target folder, while a cancelled one navigates to the parent folder instead. The
 * static fields are the only link between the listeners and the activity instance, so they must be
 * set before OnCreate reads them.
 */
using System;
using System.IO;

using Mobile.Signaling;
using Mobile.Signaling.Attributes;

using Android.App;
using Android.Widget;
using Android.OS;

using WelroNia.Client.Android.Utils;
using Android.Content;

namespace WelroNia.Client.Android
{
  [Activity(Label = "@string/ApplicationTitle", Theme = "@style/CustomTheme", NoHistory = true, ConfigurationChanges = global::Android.Content.PM.ConfigChanges.Orientation)]
  public class FileUploadActivity : BaseActivity
  {
    /// <summary>
    /// Non-null only while an upload is pending on this screen; every listener here checks it
    /// before acting.
    /// </summary>
    private static Core.Signals.UploadFile _UploadFileSignal;

    private static ProgressBar _progressBarUploading;

    protected override void OnResume()
    {
      base.OnResume();
    }

    protected override void OnStart()
    {
      base.OnStart();
      // Progress at 98 or more counts as finished, so returning to this screen navigates away
      // instead of showing a stale bar.
      if (_progressBarUploading != null && _progressBarUploading.Progress >= 98)
      {
        _progressBarUploading.Dispose();
        _progressBarUploading = null;
        GoBack();
      }
    }

    public override void OnBackPressed()
    {
      GoBack();
    }

    private static void GoBack()
    {
      if (_UploadFileSignal == null)
      {
        Engine.ShowDomainsView(false);
      }
      else
      {
        // Resolves the parent of the upload's RelativePath, e.g. "/docs/photos" gives "/docs". A
        // root path has no parent and falls back to the domains view.
        DirectoryInfo containerPath = new DirectoryInfo(_UploadFileSignal.RelativePath).Parent;

        if (containerPath == null)
        {
          Engine.ShowDomainsView(false);
        }
        else
        {
          Core.Signals.RequestFolderContent _folderContentSignal = new Core.Signals.RequestFolderContent(_UploadFileSignal.Domain, containerPath.FullName);
          Engine.SignalDispatcher.SendSignal(_folderContentSignal, null);
        }
      }

      // Cleared after navigating so OnUploadEnded, at success or failure, skips its refresh for a
      // cancelled upload.
      _UploadFileSignal = null;
    }

    protected override void OnCreate(Bundle bundle)
    {
      base.OnCreate(bundle);

      SetContentView(Resource.Layout.file_upload);

      // The filename, progress bar and cancel handler are only wired when a pending upload exists;
      // otherwise the bare layout shows.
      if (_UploadFileSignal != null)
      {
        SetContentView(Resource.Layout.file_upload);

        var fileName = FindViewById<TextView>(Resource.Id.txtFileName);
        fileName.Text = Path.GetFileName(_UploadFileSignal.FileName);

        _progressBarUploading = FindViewById<ProgressBar>(Resource.Id.progressBarUploading);
        _progressBarUploading.Progress = 0;

        var cancelButton = FindViewById<Button>(Resource.Id.btnCancelRename);
        cancelButton.Click += new EventHandler(CancelClick);
      }
    }

    private void CancelClick(object sender, EventArgs e)
    {
      // Sent before GoBack, because GoBack clears _UploadFileSignal and its Domain would no longer
      // be reachable.
      Engine.SignalDispatcher.SendSignal(new Core.Signals.CancelTransfer(_UploadFileSignal.Domain), null);

      var cancelButton = FindViewById<Button>(Resource.Id.btnCancelRename);
      // Disable to prevent duplicate taps
      cancelButton.Enabled = false;

      GoBack();
    }

    [SignalListener(ExecutionStage.BeforeSignal)]
    private static void BeforeUploadFile(Core.Signals.UploadFile signal)
    {
      _UploadFileSignal = signal;
      ActivityContext.StartActivity(typeof(FileUploadActivity));
    }

    /// <summary>
    /// Closes the source stream and reloads the target folder once the upload succeeded or failed.
    /// The upload has ended, so the progress of a later photo upload does not reopen this screen.
    /// </summary>
    [SignalListener(ExecutionStage.OnSuccess)]
    [SignalListener(ExecutionStage.OnFail)]
    private static void OnUploadEnded(Core.Signals.UploadFile signal)
    {
      if (_UploadFileSignal != null)
      {
        _UploadFileSignal = null;
        ClearUploadStream(signal);
        Core.Signals.RequestFolderContent _folderContentSignal = new Core.Signals.RequestFolderContent(signal.Domain, signal.RelativePath);
        Engine.SignalDispatcher.SendSignal(_folderContentSignal, null);
      }
    }

    [SignalListener(ExecutionStage.OnSuccess)]
    private static void UploadProgressListener(Core.Signals.UploadProgress signal)
    {
      if (_UploadFileSignal != null)
      {
        // While an upload is pending, any progress report brings this screen back to the front if
        // another activity is current.
        if (!(ActivityContext is FileUploadActivity))
        {
          ActivityContext.StartActivity(typeof(FileUploadActivity));
        }

        // Update progress in small steps
        if (_progressBarUploading != null && signal.Progress - _progressBarUploading.Progress > 1)
        {
          // Example: with the bar at 10, a report of 11 is skipped (difference 1) and 12 is
          // applied. A lower value never moves the bar back.
          _progressBarUploading.Progress = signal.Progress;
        }
      }
    }

    private static void ClearUploadStream(Core.Signals.UploadFile signal)
    {
      if (signal != null && signal.FileStream != null)
      {
        signal.FileStream.Dispose();
      }
    }
  }
}
