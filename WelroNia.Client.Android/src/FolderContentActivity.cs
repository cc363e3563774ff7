/*
 * Shows the entries of one remote folder of a domain and turns the user's actions into signals
 * sent through Engine.SignalDispatcher. The last ShowFolderContent signal is kept in a static
 * property, and nearly every method reads the domain, path and entries from it.
 * OnShowFolderContent stores each new signal and then either rebinds the open instance or starts
 * this activity. Opening, refreshing, creating, renaming, removing, sharing and uploading all go
 * out as requests; the answers come back as new ShowFolderContent or EntryCollectionChanged
 * signals. Picker and camera results return through OnActivityResult, keyed by the request-code
 * constants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Mobile.Signaling;
using Mobile.Signaling.Attributes;
using WelroNia.Core.Signals;
using WelroNia.Core.Signals.Local;
using WelroNia.WebDAV.Models;
using WelroNia.Client.Android.Utils;
using WelroNia.Client.Android.Adapters;
using WelroNia.Core;
using Android.Provider;
using Android.Graphics;
using Android.Net;
using Java.IO;
using Android.Content.PM;
using WelroNia.Client.Android.ViewModels;

namespace WelroNia.Client.Android
{
	/// <summary>
	/// Because orientation is listed in ConfigurationChanges, rotating the device does not recreate
	/// the activity, so the bound list and its click handler stay in place.
	/// </summary>
	[Activity(Label = "@string/ApplicationTitle", Theme = "@style/CustomTheme", ConfigurationChanges = ConfigChanges.Orientation)]
	public class FolderContentActivity : BaseOptionsMenuActivity
	{
		/// <summary>
		/// Passed as MediaStore.ExtraVideoQuality, where Android reads 1 as high quality.
		/// </summary>
		private const int CameraVideoQuality = 1;
		private static readonly string _sharedFolderName = "shared";

		/// <summary>
		/// Request codes tell OnActivityResult which of the three launched activities (file picker,
		/// photo capture, video capture) is answering.
		/// </summary>
		private const int SelectFileCode = 0;
		private const int TakePhotoCode = 1;
		private const int TakeVideoCode = 2;

		/// <summary>
		/// Set by DisplayContent when an entry is opened and read in OnResume. Coming back to this
		/// activity afterwards then asks for the folder again. A fresh ShowFolderContent or
		/// OnCreate clears it.
		/// </summary>
		private static bool _waitBackToContentFolderSignal = false;

		private bool _IgnoreClick;

		/// <summary>
		/// Photo target path created before the camera starts. It is static, so it is still there
		/// when the result arrives, and it is cleared once used so that the same photo is not
		/// picked up twice.
		/// </summary>
		private static string _tempCameraUploadPath;

		/// <summary>
		/// Shared by all instances and the static listeners. While it is null, BindParameters falls
		/// back to the domains view.
		/// </summary>
		private static ShowFolderContent ShowFolderContentSignal { get; set; }

		/// <summary>
		/// Clears the wait flag, so the folder that has just arrived is not requested again in
		/// OnResume. The view is rebound in place when this activity is in front; otherwise it is
		/// started and binds in OnCreate.
		/// </summary>
		[SignalListener(ExecutionStage.OnSuccess)]
		private static void OnShowFolderContent(ShowFolderContent signal)
		{
			ShowFolderContentSignal = signal;

			_waitBackToContentFolderSignal = false;

			var currentActivity = BaseActivity.ActivityContext as FolderContentActivity;

			if (currentActivity != null)
			{ 
				currentActivity.BindParameters();
				BaseActivity.StopProgressDialog();
			}
			else
			{
				var intent = new Intent(BaseActivity.ActivityContext, typeof(FolderContentActivity));
				BaseActivity.ActivityContext.StartActivity(intent);
			}
		}

		/// <summary>
		/// Applies a remove or rename to the cached entry list without reloading it, but only when
		/// the change happened in the folder on screen. For example, a RemoveEntry for "a.txt"
		/// under "/docs/" while "/docs/" is shown drops the entry whose Name is "a.txt". A change
		/// in any other folder leaves the list alone. The activity is started afterwards in every
		/// case.
		/// </summary>
		[SignalListener(ExecutionStage.OnSuccess)]
		private static void EntriesChangedListener(EntryCollectionChanged signal)
		{
			if (ShowFolderContentSignal != null)
			{
				var entryAwareInitiatorSignal = signal.ChangeInitiatorSignal as WelroNia.Core.Signals.EntryAware.EntryAwareSignal;

				if (entryAwareInitiatorSignal != null && string.Equals(ShowFolderContentSignal.RelativePath, entryAwareInitiatorSignal.RelativePath))
				{
					var entries = ShowFolderContentSignal.Entries;
					var entryFromSignal = entries.FirstOrDefault(e => string.Equals(e.Name, entryAwareInitiatorSignal.FileName));

					if (entryFromSignal != null)
					{
						if (entryAwareInitiatorSignal is RemoveEntry)
						{
							ShowFolderContentSignal.Entries.Remove(entryFromSignal);
						}

						if (entryAwareInitiatorSignal is RenameEntry)
						{
							entryFromSignal.Name = (entryAwareInitiatorSignal as RenameEntry).NewFileName;
						}
					}
				}
			}

			BaseActivity.ActivityContext.StartActivity(typeof(FolderContentActivity));
		}

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			BindParameters();

			_waitBackToContentFolderSignal = false;
		}

		/// <summary>
		/// After an opened file or folder returns here, the current folder is requested again, or
		/// the domains view is shown when no folder signal is held.
		/// </summary>
		protected override void OnResume()
		{
			base.OnResume();

			if (_waitBackToContentFolderSignal)
			{
				if (ShowFolderContentSignal != null)
				{
					GoBack(new DirectoryInfo(ShowFolderContentSignal.RelativePath));
				}
				else
				{
					Engine.ShowDomainsView(false);
				}
			}
		}

		public override void OnBackPressed()
		{
			GoBack();
		}

		/// <summary>
		/// With no argument this goes to the parent folder. OnResume passes the current folder
		/// itself, which reloads it. At a root path Parent is null, so the user is sent to the
		/// domains view.
		/// </summary>
		private void GoBack(DirectoryInfo parent = null)
		{
			if (parent == null)
			{
				parent = new DirectoryInfo(ShowFolderContentSignal.RelativePath).Parent;
			}

			if (parent != null)
			{
				var request = new RequestFolderContent(ShowFolderContentSignal.Domain, parent.FullName);
				Engine.SignalDispatcher.SendSignal(request);
			}
			else
			{
				Engine.ShowDomainsView(false);
			}
		}

		/// <summary>
		/// Inflates the layout again, which replaces the list view disabled in OnEntryClick with a
		/// fresh one bound to the cached entries.
		/// </summary>
		private void UpdateView()
		{
			this.SetContentView(Resource.Layout.FolderView);

			TextView folderName = this.FindViewById<TextView>(Resource.Id.folderName);
			folderName.Text = ShowFolderContentSignal.Domain.Title;

			TextView currentPath = this.FindViewById<TextView>(Resource.Id.currentPath);
			currentPath.Text = ShowFolderContentSignal.RelativePath;

			ListView entriesListView = this.FindViewById<ListView>(Resource.Id.entriesListView);
			entriesListView.Adapter = new FolderContentAdapter(this, ShowFolderContentSignal.Entries);
			entriesListView.ItemClick += OnEntryClick;

			RegisterForContextMenu(entriesListView);
		}

		public override bool OnMenuItemSelected(int featureId, IMenuItem item)
		{
			switch (item.ItemId)
			{
				case Resource.Id.action_add_folder:
					AddFolderClick();
					return true;
				case Resource.Id.action_refresh:
					RefreshClick();
					return true;
				case Resource.Id.action_add_file:
					AddFileClick();
					return true;
				case Resource.Id.action_add_photo:
					AddPhotoClick();
					return true;
				case Resource.Id.action_add_video:
					AddVideoClick();
					return true;
				case Resource.Id.action_show_local_storage:
					ShowLocalStorageClick();
					return true;
				case Resource.Id.action_connections:
					ConnectionsClick();
					return true;
				default:
					return base.OnMenuItemSelected(featureId, item);
			}
		}

		/// <summary>
		/// Matches the "shared" folder itself and its direct children. For example, "/shared/docs/"
		/// splits into ["shared","docs"] and gives true; "/shared/a/b/" has three parts and gives
		/// false; "/" has none and gives false.
		/// </summary>
		private bool IsSharedFolder()
		{
			var shortPath = ShowFolderContentSignal.RelativePath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			return shortPath.Length <= 2 && shortPath.Length > 0 && (shortPath[0] == _sharedFolderName);
		}

		protected void BindParameters()
		{
			if (ShowFolderContentSignal == null)
			{
				Engine.ShowDomainsView(false);
			}
			else
			{
				UpdateView();
			}
		}

		/// <summary>
		/// The list is disabled after a click so that a second tap cannot send another request
		/// before the answer rebuilds the view.
		/// </summary>
		private void OnEntryClick(object sender, AdapterView.ItemClickEventArgs eventArgs)
		{
			FileSystemEntry entry;

			if (ShowFolderContentSignal.Entries != null)
			{
				entry = ShowFolderContentSignal.Entries[eventArgs.Position];
				DisplayContent(entry);
			}

			var entriesListView = this.FindViewById<ListView>(Resource.Id.entriesListView);
			entriesListView.Enabled = false;
		}

		/// <summary>
		/// Builds child paths from the current path with exactly one slash between them. "/docs/"
		/// or "/docs" both become "/docs/", so a folder "img" gives "/docs/img/" and a file "a.txt"
		/// gives "/docs/a.txt". At the root, "/" trims to "" and becomes "/" again.
		/// </summary>
		private void DisplayContent(FileSystemEntry entry)
		{
			if (entry != null)
			{
				var path = string.Format("{0}/", ShowFolderContentSignal.RelativePath.TrimEnd(new char[] { '/' }));

				if (entry.IsFolder)
				{
					var folderPath = string.Format("{0}{1}/", path, entry.Name);
					var request = new RequestFolderContent(ShowFolderContentSignal.Domain, folderPath);
					Engine.SignalDispatcher.SendSignal(request);
				}
				else
				{
					var filePath = string.Format("{0}{1}", path, entry.Name);
					var request = new RequestFileContent(ShowFolderContentSignal.Domain, filePath);
					Engine.SignalDispatcher.SendSignal(request);
				}

				_waitBackToContentFolderSignal = true;
			}
		}

		public override void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo)
		{
			if (v.Id == Resource.Id.entriesListView)
			{
				AdapterView.AdapterContextMenuInfo info = (AdapterView.AdapterContextMenuInfo)menuInfo;

				_IgnoreClick = true;

				// The entry comes from the context menu's position, so it matches the index in the
				// cached Entries list bound to the adapter.
				var entry = ShowFolderContentSignal.Entries[info.Position];
				var shortPath = ShowFolderContentSignal.RelativePath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);

				// No menu is built for folders inside the shared tree down to a depth of three
				// segments, nor for the "shared" folder itself at the root. For example, a folder
				// entry under "/shared/x/" returns here with an empty menu.
				if (entry.IsFolder && shortPath.Length <= 3)
				{
					if (shortPath.Length > 0 && shortPath[0] == _sharedFolderName)
					{
						_IgnoreClick = false;
						return;
					}
					else if (shortPath.Length == 0 && entry.Name == _sharedFolderName)
					{
						_IgnoreClick = false;
						return;
					}
				}

				// Download is offered only for files. Rename and remove are offered only for
				// entries that are not shared. Share is offered only for folders at the root.
				// Versions appear only when the entry reports that it has them.
				if (!entry.IsFolder)
				{
					menu.Add(0, Resource.String.action_Download, 0, this.Resources.GetString(Resource.String.action_Download));
				}
				if (!entry.IsShared)
				{
					menu.Add(0, Resource.String.action_Rename, 0, this.Resources.GetString(Resource.String.action_Rename));
					menu.Add(0, Resource.String.action_Remove, 0, this.Resources.GetString(Resource.String.action_Remove));
				}

				menu.Add(0, Resource.String.action_Send, 0, this.Resources.GetString(Resource.String.action_Send));
				if (entry.IsFolder && shortPath.Length == 0)
                {
					menu.Add(0, Resource.String.action_Share, 0, this.Resources.GetString(Resource.String.action_Share));
                }
				if (entry.HasVersions)
				{
					menu.Add(0, Resource.String.action_Versions, 0, this.Resources.GetString(Resource.String.action_Versions));
				}
			}
		}

		/// <summary>
		/// The menu item IDs are the string resource IDs used when the menu was built, so each case
		/// matches an item added in OnCreateContextMenu.
		/// </summary>
		public override bool OnContextItemSelected(IMenuItem item)
		{
			AdapterView.AdapterContextMenuInfo info = (AdapterView.AdapterContextMenuInfo)item.MenuInfo;
			var entry = ShowFolderContentSignal.Entries[info.Position];

			switch (item.ItemId)
			{
				case Resource.String.action_Download:
					DownloadClick(ShowFolderContentSignal, entry);
					break;
				case Resource.String.action_Rename:
					RenameClick(ShowFolderContentSignal, entry);
					break;
				case Resource.String.action_Remove:
					RemoveClick(ShowFolderContentSignal, entry);
					break;
				case Resource.String.action_Send:
					SendClick(ShowFolderContentSignal, entry);
					break;
				case Resource.String.action_Share:
					ShareClick(ShowFolderContentSignal, entry);
					break;
				case Resource.String.action_Versions:
					VersionsClick(ShowFolderContentSignal, entry);
					break;
				case Resource.String.action_View:
					break;
			}

			return true;
		}

		private void AddFolderClick()
		{
			ShowSimpleTextInputDialog(Resource.String.AppName, string.Empty, FolderNameEntered, FileSystem.FileNameValidation);
		}

		private void FolderNameEntered(string folderName)
		{
			var request = new CreateFolder(ShowFolderContentSignal.Domain, ShowFolderContentSignal.RelativePath, folderName);
			Engine.SignalDispatcher.SendSignal(request);
		}

		private void ShowFileChooser()
		{
			var intent = new Intent(Intent.ActionGetContent);
			intent.SetType("*/*");
			intent.AddCategory(Intent.CategoryOpenable);

			try
			{
				StartActivityForResult(Intent.CreateChooser(intent, this.Resources.GetString(Resource.String.SelectFilePromt)), SelectFileCode);
			}
			catch (ActivityNotFoundException)
			{
				BaseActivity.ShowMessage(this, this.Resources.GetString(Resource.String.SelectFilePromtError));
			}
		}

		/// <summary>
		/// Each branch resolves a local path and file name. The network check then ends the method
		/// early with a message. If no path could be resolved for a picked file, its content is
		/// copied to a temporary file instead and uploaded from that copy.
		/// </summary>
		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			if (resultCode == Result.Ok)
			{
				var path = string.Empty;
				var fileName = string.Empty;

				switch (requestCode)
				{
					case SelectFileCode:
						var uri = data.Data;
						path = LocalFolderContentActivity.GetPath(this, uri);
						fileName = System.IO.Path.GetFileName(path);
						break;
					case TakePhotoCode:
						// An empty path means no photo target was prepared for this result, so
						// there is nothing to upload.
						if (string.IsNullOrEmpty(_tempCameraUploadPath))
						{
							return;
						}

						path = _tempCameraUploadPath;
						fileName = System.IO.Path.GetFileName(_tempCameraUploadPath);
						_tempCameraUploadPath = string.Empty;
						break;
					case TakeVideoCode:
						if (data == null || data.Data == null)
                        {
							return;
						}

						var fileUri = data.Data;
						path = GetLocalVideoPathFromUri(fileUri);
						fileName = System.IO.Path.GetFileName(path);
						break;
				}

				if (!CommonUtils.IsNetworkActive(ActivityContext))
				{
					ShowMessage(this, this.Resources.GetString(Resource.String.NoInternetConnectionError));

					base.OnActivityResult(requestCode, resultCode, data);
					return;
				}

				var canSendSignal = !string.IsNullOrEmpty(path) && !string.IsNullOrEmpty(fileName);

				if (canSendSignal)
				{
					// The stream is handed to the UploadFile request. This method does not close
					// it.
					var fileStream = System.IO.File.OpenRead(path);
					var request = new UploadFile(ShowFolderContentSignal.Domain, ShowFolderContentSignal.RelativePath, fileName, fileStream);

					// Camera uploads run on a thread-pool thread after the PIN timeout check. When
					// the upload signal completes, the local photo or video copy is deleted and
					// the current folder signal is sent again to refresh the list.
					if ((requestCode == TakePhotoCode || requestCode == TakeVideoCode) && 
						!string.IsNullOrEmpty(path))
					{
						ThreadPool.QueueUserWorkItem(state =>
						{
							Engine.SecureStorage.CheckPinTimeout();
							Engine.SignalDispatcher.SendSignal(request, (UploadFile s) =>
							{
								Engine.RemoveFile(path);
								Engine.SignalDispatcher.SendSignal(ShowFolderContentSignal);
							});
						});
					}
					else
					{
						Engine.SignalDispatcher.SendSignal(request);
					}
				}
				else
				{
					if (requestCode == SelectFileCode)
					{
						var contentFileName = String.Empty;

						// A GUID serves as the temporary file name, so repeated picks do not
						// collide. The file is removed once the upload signal completes.
						string tempFilePath = System.Guid.NewGuid().ToString();

						var fs = ContentUriHelper.GetInputStream(this, data.Data, tempFilePath, ref contentFileName);

						if (fs != null)
						{
							var request = new UploadFile(ShowFolderContentSignal.Domain, ShowFolderContentSignal.RelativePath, contentFileName, fs);

							Engine.SignalDispatcher.SendSignal(request, (UploadFile s) => 
							{ 
								Engine.RemoveFile(tempFilePath);
							});
						}
					}
				}
			}
			
			base.OnActivityResult(requestCode, resultCode, data);
		}

		/// <summary>
		/// Copies the video into the app video folder and returns the copy's path, so the upload
		/// reads and then removes the copy and the recording stays. File.Copy throws if the target
		/// name already exists.
		/// </summary>
		private string GetLocalVideoPathFromUri(global::Android.Net.Uri contentUri)
		{
			var path = LocalFolderContentActivity.GetPath(this, contentUri);
			var fileName = System.IO.Path.GetFileName(path);

			var videoFolder = Engine.GetVideoFolderFullPath();
			var modifiedPath = System.IO.Path.Combine(videoFolder, fileName);

			System.IO.File.Copy(path, modifiedPath);

			return modifiedPath;
		}

		private void AddFileClick()
		{
			ShowFileChooser();
		}

		private void ShowLocalStorageClick()
		{
			var request = new RequestLocalFolderContent();
			Engine.SignalDispatcher.SendSignal(request);
		}

		private void AddPhotoClick()
		{
			if (!CommonUtils.IsCameraAvailable(this))
			{
				BaseActivity.ShowMessage(this, this.Resources.GetString(Resource.String.NoCameraAvailable));
				return;
			}

			if (!CommonUtils.IsExternalStorageAvailable())
			{
				BaseActivity.ShowMessage(this, this.Resources.GetString(Resource.String.NoExternalStorageError));
				return;
			}

			if (!CommonUtils.IsExternalStorageWriteable())
			{
				BaseActivity.ShowMessage(this, this.Resources.GetString(Resource.String.ExternalStorageReadOnly));
				return;
			}

			try
			{
				// The empty file is created before the camera starts, and its URI is passed as
				// ExtraOutput, so the camera writes the photo to the path kept in
				// _tempCameraUploadPath.
				var intent = new Intent(MediaStore.ActionImageCapture);

				_tempCameraUploadPath = Engine.CreateNewPhotoTempPath();

				var file = new Java.IO.File(_tempCameraUploadPath);
				file.CreateNewFile();

				intent.PutExtra(MediaStore.ExtraOutput, global::Android.Net.Uri.FromFile(file));

				StartActivityForResult(intent, TakePhotoCode);
			}
			catch (ActivityNotFoundException)
			{
				BaseActivity.ShowMessage(this, this.Resources.GetString(Resource.String.SelectFilePromtError));
			}
		}

		private void AddVideoClick()
		{
			if (!CommonUtils.IsCameraAvailable(this))
			{
				BaseActivity.ShowMessage(this, this.Resources.GetString(Resource.String.NoCameraAvailable));
			}
			else
			{
				if (!CommonUtils.IsExternalStorageAvailable())
				{
					BaseActivity.ShowMessage(this, this.Resources.GetString(Resource.String.NoExternalStorageError));
					return;
				}

				if (!CommonUtils.IsExternalStorageWriteable())
				{
					BaseActivity.ShowMessage(this, this.Resources.GetString(Resource.String.ExternalStorageReadOnly));
					return;
				}

				var intent = new Intent(MediaStore.ActionVideoCapture);
				intent.PutExtra(MediaStore.ExtraVideoQuality, CameraVideoQuality);

				try
				{
					// The capture intent is started only when some activity can handle it;
					// otherwise nothing happens.
					if (intent.ResolveActivity(this.PackageManager) != null)
					{
						StartActivityForResult(intent, TakeVideoCode);
					}
				}
				catch (ActivityNotFoundException)
				{
					BaseActivity.ShowMessage(this, this.Resources.GetString(Resource.String.SelectFilePromtError));
				}
			}
		}

		private void SetVideoParams(Intent intent)
		{
			var values = new ContentValues();
			values.Put(MediaStore.Video.Media.InterfaceConsts.Title, "VideoTitle");
			values.Put(MediaStore.Video.Media.InterfaceConsts.MimeType, "video/mp4");
			values.Put(MediaStore.Video.Media.InterfaceConsts.Data, _tempCameraUploadPath);

			global::Android.Net.Uri take_video_uri = ContentResolver.Insert(MediaStore.Images.Media.ExternalContentUri, values);

			intent.PutExtra(MediaStore.ExtraOutput, take_video_uri);
		}

		private void ConnectionsClick()
		{
			Engine.ShowDomainsView(false);
		}

		private void OnAboutAppButtonOnClick()
		{
			this.StartActivity(typeof(AboutAppActivity));
		}

		private void RefreshClick()
		{
			var request = new RequestFolderContent(ShowFolderContentSignal.Domain, ShowFolderContentSignal.RelativePath);
			Engine.SignalDispatcher.SendSignal(request);
		}

		private void ShareClick(ShowFolderContent folder, FileSystemEntry entry)
		{
			var request = new ShareEntry(folder.Domain, folder.RelativePath, entry.Name)
			{
				Sharing = entry.Sharing
			};

			Engine.SignalDispatcher.SendSignal(request);
		}

		private void RenameClick(ShowFolderContent folder, FileSystemEntry entry)
		{
			ShowSimpleTextInputDialog(Resource.String.AppName, entry.Name, s =>
			{
				var request = new RenameEntry(folder.Domain, folder.RelativePath, entry.Name, s);
				Engine.SignalDispatcher.SendSignal(request);
			}, FileSystem.FileNameValidation);
		}

		private void RemoveClick(ShowFolderContent folder, FileSystemEntry entry)
		{
			var message = string.Format(this.Resources.GetString(Resource.String.RemovingFileDialog), entry.Name);
			CreateOkCancelDialog(Resource.String.RemoveFileDialogTitle, message, folder, entry, RemoveConfirmClick);
		}

		private void RemoveConfirmClick(ShowFolderContent folder, FileSystemEntry entry)
		{
			var request = new RemoveEntry(folder.Domain, folder.RelativePath, entry.Name);
			Engine.SignalDispatcher.SendSignal(request);
		}

		private void SendClick(ShowFolderContent folder, FileSystemEntry entry)
		{
			var request = new SendEntry(folder.Domain, folder.RelativePath, entry.Name)
			{
				IsFolder = entry.IsFolder
			};
			SendEntryActivity.Navigate(this, request);
		}

		private void ViewClick(ShowFolderContent folder, FileSystemEntry entry)
		{
			DisplayContent(entry);
		}

		/// <summary>
		/// Path.Combine joins the folder and the name, so "/docs/" and "a.txt" give "/docs/a.txt".
		/// IsPersistentDownload marks this request apart from the plain file opening done by
		/// DisplayContent.
		/// </summary>
		private void DownloadClick(ShowFolderContent folder, FileSystemEntry entry)
		{
			var relativePath = System.IO.Path.Combine(folder.RelativePath, entry.Name);

			var request = new RequestFileContent(folder.Domain, relativePath)
			{
				IsPersistentDownload = true
			};

			Engine.SignalDispatcher.SendSignal(request);
		}

		private void VersionsClick(ShowFolderContent folder, FileSystemEntry entry)
		{
			var viewModel = new VersionsViewModel()
			{
				Domain = folder.Domain,
				Folder = folder.RelativePath,
				Entry = entry
			};

			VersionsActivity.Navigate(this, viewModel);
		}

		/// <summary>
		/// The positive button calls OnOkClick with the folder and entry captured here. RemoveClick
		/// uses it so that the entry is only removed after the user confirms.
		/// </summary>
		protected void CreateOkCancelDialog(int titleresid, string message, ShowFolderContent folder, FileSystemEntry entry, Action<ShowFolderContent, FileSystemEntry> OnOkClick)
		{
			var builder = new AlertDialog.Builder(this);

			builder.SetTitle(titleresid);
			builder.SetMessage(message);
			builder.SetPositiveButton(Resource.String.action_Ok,
				delegate(object sender, DialogClickEventArgs args) { OnOkClick(folder, entry); });
			builder.SetNegativeButton(Resource.String.action_cancel, OnCancelAlertDialog);

			builder.Create();
			builder.Show();
		}

		private void OnCancelAlertDialog(object sender, DialogClickEventArgs dialogClickEventArgs)
		{
			sender.GetType();
		}
	}
}
