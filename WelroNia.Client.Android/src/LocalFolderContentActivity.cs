/*
 * Lists a local folder from a static ShowLocalFolderContent signal and turns taps into new
 * signals. Folder taps request another listing, file taps request a file view, and context menu
 * choices send rename or delete requests. Each incoming listing replaces the stored signal and
 * either rebinds the current screen or starts a new one. EntryCollectionChanged patches the stored
 * entry list in place, so a rename or removal shows without another request. The activity instance
 * reads the stored signal for the title path, the list items and menu positions, so that signal
 * must be set before the screen binds.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;

using Mobile.Signaling.Attributes;

using WelroNia.Core.Signals;
using WelroNia.Core.Signals.Local;
using WelroNia.WebDAV.Models;

namespace WelroNia.Client.Android
{
  [Activity(Label = "@string/ApplicationTitle", Theme = "@style/CustomTheme", ConfigurationChanges = global::Android.Content.PM.ConfigChanges.Orientation)]
  public class LocalFolderContentActivity : BaseActivity
  {
    private static bool _waitBackToContentFolderSignal;
    private static readonly string _sharedFolderName = "shared";
    /// <summary>
    /// Holds the listing currently shown. It is shared by the static listeners and the instance,
    /// and its Entries list is edited in place.
    /// </summary>
    private static ShowLocalFolderContent ShowLocalFolderContentSignal { get; set; }
    private bool _IgnoreClick;

    private List<FileSystemEntry> _items;

    [SignalListener]
    private static void OnShowLocalFolderContent(ShowLocalFolderContent signal)
    {
      ShowLocalFolderContentSignal = signal;

      _waitBackToContentFolderSignal = false;
      Intent activityIntent = new Intent(ActivityContext, typeof(LocalFolderContentActivity));
      // When this screen is already current, it rebinds in place rather than stacking another
      // instance, and stops the progress dialog.
      if (ActivityContext is LocalFolderContentActivity)
      {
        LocalFolderContentActivity _activity = ActivityContext as LocalFolderContentActivity;

        _activity.BindParameters();
        BaseActivity.StopProgressDialog();
      }
      else
      {
        ActivityContext.StartActivity(activityIntent);
      }
    }

    [SignalListener]
    private static void EntriesChangedListener(EntryCollectionChanged signal)
    {
      if (ShowLocalFolderContentSignal != null)
      {
        // Only entry-aware signals carry the folder path and file name needed to find the changed
        // entry.
        if (signal.ChangeInitiatorSignal is WelroNia.Core.Signals.EntryAware.EntryAwareSignal)
        {
          WelroNia.Core.Signals.EntryAware.EntryAwareSignal changeInitiatorSignal = (signal.ChangeInitiatorSignal as WelroNia.Core.Signals.EntryAware.EntryAwareSignal);

          // Patches only when the change happened in the folder being listed. The first entry with
          // an exactly equal name is the one changed.
          if (string.Equals(ShowLocalFolderContentSignal.RelativePath, changeInitiatorSignal.RelativePath))
          {
            var _entry = ShowLocalFolderContentSignal.Entries.FirstOrDefault(e => string.Equals(e.Name, changeInitiatorSignal.FileName));
            if (_entry != null)
            {
              if (changeInitiatorSignal is RemoveEntry)
              {
                ShowLocalFolderContentSignal.Entries.Remove(_entry);
              }

              if (changeInitiatorSignal is RenameEntry)
              {
                _entry.Name = (changeInitiatorSignal as RenameEntry).NewFileName;
              }
            }
          }
        }
      }

      // This screen, when current, shows the patched listing; the remote folder screen refreshes
      // itself.
      if (ActivityContext is LocalFolderContentActivity activity)
      {
        activity.BindParameters();
      }
    }

    protected override void OnCreate(Bundle bundle)
    {
      base.OnCreate(bundle);

      BindParameters();
      _waitBackToContentFolderSignal = false;
    }

    public override void OnBackPressed()
    {
      // Example: "/photos/2020" goes up to "/photos", and "/photos" goes up to "/". The root "/"
      // has length 1, so it leaves the screen.
      if (ShowLocalFolderContentSignal.RelativePath.Length > 1)
      {
        string _containerPath = Path.GetDirectoryName(ShowLocalFolderContentSignal.RelativePath);
        Engine.SignalDispatcher.SendSignal(new RequestLocalFolderContent(_containerPath), null);
      }
      else
      {
        base.OnBackPressed();
      }
    }

    private void UpdateView()
    {
      // Reinflating the layout creates a fresh ListView on each bind, so the ItemClick handler
      // below is attached once per list.
      SetContentView(Resource.Layout.folder_content);

      var titleTextView = FindViewById<TextView>(Resource.Id.txtTitle);
      titleTextView.Text = Resources.GetString(Resource.String.Home);

      var relativePathText = FindViewById<TextView>(Resource.Id.txtRelativePath);
      relativePathText.Text = ShowLocalFolderContentSignal.RelativePath;

      var lv = this.FindViewById<ListView>(Resource.Id.lvFolders);
      lv.Adapter = new Adapters.FolderContentAdapter(this, _items);

      lv.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(OnEntryClick);

      RegisterForContextMenu(lv);
    }

    protected void BindParameters()
    {
      // Without a stored listing there is nothing to show, so the app returns to the domains view.
      if (ShowLocalFolderContentSignal == null)
      {
        Engine.ShowDomainsView(false);
        return;
      }

      // This is the same list object as the signal's Entries, so in-place removals and renames
      // appear on the next bind.
      _items = ShowLocalFolderContentSignal.Entries;
      UpdateView();
    }

    private void OnEntryClick(object sender, AdapterView.ItemClickEventArgs eventArgs)
    {
      if (_items != null)
      {
        // The adapter is built from _items, so the tapped position indexes the same list.
        FileSystemEntry fse = _items[eventArgs.Position];
        DisplayContent(fse);
      }
    }

    private void DisplayContent(FileSystemEntry entry)
    {
      if (entry != null)
      {
        string _relativePath = ShowLocalFolderContentSignal.RelativePath;
        // Example: "/photos" and "a.jpg" combine into "/photos/a.jpg", which is sent as a folder
        // request or a file request.
        string _path = Path.Combine(_relativePath, entry.Name);

        if (entry.IsFolder)
        {
          RequestLocalFolderContent _folderContentSignal = new RequestLocalFolderContent(_path);
          Engine.SignalDispatcher.SendSignal(_folderContentSignal, null);
        }
        else
        {
          ShowFile _showFileSignal = new ShowFile(_path, true);
          Engine.SignalDispatcher.SendSignal(_showFileSignal, null);
        }
      }
    }

    public override void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo)
    {
      if (v.Id == Resource.Id.lvFolders)
      {
        var info = (AdapterView.AdapterContextMenuInfo)menuInfo;

        this._IgnoreClick = true;
        var _entry = (ShowLocalFolderContentSignal.Entries[info.Position]);
        var _showContent = ShowLocalFolderContentSignal;
        // Example: "/shared/team/x" splits into three segments; the root "/" splits into none.
        var _parentFolders = _showContent.RelativePath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
        // No Rename or Delete is offered for the "shared" folder at the root, or for folders
        // listed up to three levels inside it. Returning before adding items leaves the menu
        // empty. Files and deeper folders always get both items.
        if (_entry.IsFolder && _parentFolders.Length <= 3)
        {
          if ((_parentFolders.Length > 0 && _parentFolders[0] == _sharedFolderName)
            || (_parentFolders.Length == 0 && _entry.Name == _sharedFolderName))
          {
            _IgnoreClick = false;
            return;
          }
        }

        menu.Add(0, Resource.String.Rename, 0, Resources.GetString(Resource.String.Rename));
        menu.Add(0, Resource.String.Delete, 0, Resources.GetString(Resource.String.Delete));
      }
    }

    public override bool OnContextItemSelected(IMenuItem item)
    {
      var info = (AdapterView.AdapterContextMenuInfo)item.MenuInfo;

      // Menu positions index the stored Entries directly, matching the order the adapter displays.
      var _entry = (ShowLocalFolderContentSignal.Entries[info.Position]);
      switch (item.ItemId)
      {
        case Resource.String.Rename:
          RenameClick(ShowLocalFolderContentSignal, _entry);
          break;
        case Resource.String.Delete:
          RemoveClick(ShowLocalFolderContentSignal, _entry);
          break;
      }
      return true;
    }

    /// <summary>
    /// Content URIs are resolved by querying their "_data" column, and file URIs return their path
    /// as is. Other schemes, an empty cursor or a failing query return null.
    /// </summary>
    public static string GetPath(Context context, global::Android.Net.Uri uri)
    {
      if (uri.Scheme.Equals("content", StringComparison.InvariantCultureIgnoreCase))
      {
        string[] projection = { "_data" };

        try
        {
          using (global::Android.Database.ICursor cursor = context.ContentResolver.Query(uri, projection, null, null, null))
          {
            int column_index = cursor.GetColumnIndexOrThrow("_data");
            if (cursor.MoveToFirst())
            {
              return cursor.GetString(column_index);
            }
          }
        }
        catch (Exception)
        {
          return null;
        }
      }
      else if (uri.Scheme.Equals("file", StringComparison.InvariantCultureIgnoreCase))
      {
        return uri.Path;
      }

      return null;
    }

    private void RenameClick(ShowLocalFolderContent folder, FileSystemEntry entry)
    {
      // The dialog starts with the current name and checks input with FileNameValidation. The
      // callback sends the old and new names, and the result arrives later through
      // EntryCollectionChanged.
      this.ShowSimpleTextInputDialog(Android.Resource.String.CallNotificationTitle, entry.Name, (s) =>
      {
        RenameLocalEntry _renameItemSignal = new RenameLocalEntry(folder.RelativePath, entry.Name, s, entry.IsFolder);
        Engine.SignalDispatcher.SendSignal(_renameItemSignal, null);
      }, Utils.FileSystem.FileNameValidation);
    }

    private void RemoveClick(ShowLocalFolderContent folder, FileSystemEntry entry)
    {
      // The entry name fills the format placeholder of a platform string resource.
      string message = string.Format(Resources.GetString(Android.Resource.String.CallNotificationMessage), entry.Name);
      this.CreateOkCancelDialog(Android.Resource.String.CallNotificationTicker, message, folder, entry, RemoveConfirmClick);
    }

    private void RemoveConfirmClick(ShowLocalFolderContent folder, FileSystemEntry entry)
    {
      RemoveLocalEntry _removeItemSignal = new RemoveLocalEntry(folder.RelativePath, entry.Name, entry.IsFolder);
      Engine.SignalDispatcher.SendSignal(_removeItemSignal, null);
    }

    /// <summary>
    /// The folder and entry are captured in the closure, so confirming acts on the values chosen
    /// when the menu opened.
    /// </summary>
    protected void CreateOkCancelDialog(int titleresid, string message, ShowLocalFolderContent folder, FileSystemEntry entry, Action<ShowLocalFolderContent, FileSystemEntry> OnOkClick)
    {
      var alert = new AlertDialog.Builder(this);

      alert.SetTitle(titleresid);
      alert.SetMessage(message);
      alert.SetPositiveButton(Android.Resource.String.Ok, (senderAlert, args) =>
      {
        OnOkClick(folder, entry);
      });

      alert.SetNegativeButton(Android.Resource.String.Cancel, OnCancelAlertDialog);

      alert.Create();
      alert.Show();
    }

    private void OnCancelAlertDialog(object sender, DialogClickEventArgs dialogClickEventArgs)
    {
      sender.GetType();
    }
  }
}
