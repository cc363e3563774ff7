/*
 * Connects the Android screens to cloud servers and local files through a signal dispatcher. The
 * constructor registers a list of activity types, this object's attributed methods and several
 * lambda listeners, and later work runs by sending signals instead of direct calls. Listeners
 * reach an authenticated CloudServer per domain through GetServer, whose cache is locked because
 * the background photo upload thread uses it too. Credentials, the PIN, photo-upload state and
 * sync settings are kept in SecureStorage, while file bytes go through the injected IFileSystem.
 * Paired listeners show and hide a progress dialog around most server signals, and a
 * TransferCanceled flag lets a failed transfer tell a user cancel from an error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using Android.Content;
using Android.Content.Res;
using WelroNia.Client.Android.Utils;
using WelroNia.Core;
using WelroNia.Core.Android.Signals;
using WelroNia.Core.Models;
using WelroNia.Core.Security;
using WelroNia.Core.Signals;
using WelroNia.Core.Signals.EntryAware;
using WelroNia.Core.Signals.Error;
using WelroNia.Core.Signals.Local;
using WelroNia.WebDAV;
using WelroNia.WebDAV.Models;
using Mobile.Signaling;
using Mobile.Signaling.Attributes;
using Mobile.Signaling.Base;

namespace WelroNia.Client.Android
{
	public sealed class ApplicationEngine
	{
		/// <summary>
		/// Thrown as the message of GetServer's exception and matched again in ServerError to skip
		/// the error dialog, so both uses have to keep the same text.
		/// </summary>
		const string NoNetworkErrorTitle = "NO NETWORK";

		/// <summary>
		/// Cache of logged-in servers keyed by DomainEntry.Id. Every read and write takes a lock on
		/// the dictionary itself, because listener threads and the photo upload thread use it at
		/// the same time.
		/// </summary>
		private readonly IDictionary<Guid, CloudServer> _Servers = new Dictionary<Guid, CloudServer>();
		private readonly SecurityManager _SecurityManager;

		/// <summary>
		/// Static and null while the upload agent service is not running, so the start and stop
		/// methods act only once per run of the service.
		/// </summary>
		private static Intent _photoUploadAgentServiceIntent;
		/// <summary>
		/// Static so that the static helpers (StartLongOperation, EndLongOperation,
		/// DomainRegistrationErrorListener) can show dialogs; each construction of an engine
		/// replaces it.
		/// </summary>
		public static BaseActivity ActivityContext;
		private readonly IFileSystem _FileSystem;
		/// <summary>
		/// Set by OnCancelTransfer before the server aborts a transfer. The catch blocks read it to
		/// tell a user cancel from a real failure. Each transfer path resets it to false once its
		/// transfer has ended.
		/// </summary>
		private bool TransferCanceled;
		private UiManager _UiManager;

		public WelroNia.Core.Security.SecureStorage SecureStorage
		{
			get;
			private set;
		}

		/// <summary>
		/// The order matters: the dispatcher exists before any listener is registered, the OnFail
		/// lambdas map failed server signals to ServerError, and SecureStorage is built last from
		/// the SecurityManager that shares the same dispatcher.
		/// </summary>
		public ApplicationEngine(IFileSystem fileSystem, BaseActivity appContext, IInitializationVectorProvider initializationVectorProvider)
		{
			_FileSystem = fileSystem;
			ActivityContext = appContext;
			_UiManager = new UiManager(appContext);
			SignalDispatcher = new SignalDispatcher(_UiManager);

			SignalDispatcher.InitializeListeners(typeof(DomainEditActivity));
			SignalDispatcher.InitializeListeners(typeof(DomainListActivity));
			SignalDispatcher.InitializeListeners(typeof(FileDownloadActivity));
			SignalDispatcher.InitializeListeners(typeof(FileUploadActivity));
			SignalDispatcher.InitializeListeners(typeof(FolderContentActivity));
			SignalDispatcher.InitializeListeners(typeof(LocalFolderContentActivity));
			SignalDispatcher.InitializeListeners(typeof(PinActivity));
			SignalDispatcher.InitializeListeners(typeof(PhotoUploadingActivity));
			SignalDispatcher.InitializeListeners(typeof(SendEntryActivity));
			SignalDispatcher.InitializeListeners(typeof(SettingsActivity));
			SignalDispatcher.InitializeListeners(typeof(ShareItemActivity));
			SignalDispatcher.InitializeListeners(typeof(SharingActivity));
			SignalDispatcher.InitializeListeners(typeof(VersionsActivity));

			SignalDispatcher.InitializeListeners(this);

			// Failed downloads are the only server failure here that shows a message, and it uses
			// the localized text; the other four pass showMessage false and only close the
			// progress dialog.
			SignalDispatcher.RegisterListener(this, (RequestFileContent x) => ServerError(x, true, ActivityContext.Resources.GetString(Resource.String.FileUploadErrorMessage)), ExecutionStage.OnFail);
			SignalDispatcher.RegisterListener(this, (CreateFolder x) => ServerError(x, false), ExecutionStage.OnFail, true);
			SignalDispatcher.RegisterListener(this, (ShareRemove x) => ServerError(x, false), ExecutionStage.OnFail, true);
			SignalDispatcher.RegisterListener(this, (ShareAdd x) => ServerError(x, false), ExecutionStage.OnFail, true);
			SignalDispatcher.RegisterListener(this, (SendEntry x) => ServerError(x, false), ExecutionStage.OnFail, true);
			SignalDispatcher.RegisterListener<CaptureVideoFailed>(this, LocalError, ExecutionStage.OnSignal);
			SignalDispatcher.RegisterListener<RenameLocalEntryFailed>(this, LocalError, ExecutionStage.OnSignal);

			InitLongOperationsListeners();
			_SecurityManager = new SecurityManager(SignalDispatcher);
			SecureStorage = new SecureStorage(fileSystem, _SecurityManager, initializationVectorProvider, new LocalizationResourceProvider());
		}

		/// <summary>
		/// Runs the action on a new thread of its own each time. Nothing here catches exceptions
		/// from the action, so the background work in UploadPhotos catches its own server errors.
		/// </summary>
		private void Async(Action action)
		{
			var thread = new Thread(() =>
			{
				action();
			});
			thread.Start();
		}

		/// <summary>
		/// On a first launch this blocks the calling thread until whoever handles PinCodeRequired
		/// sets its WaitEvent, then reads the entered Pin from the same signal object.
		/// </summary>
		private void StartWork()
		{
			if (SecureStorage.IsClearLaunch())
			{
				var pinSignal = new PinCodeRequired(true)
				{
					WaitEvent = new ManualResetEvent(false)
				};
				SignalDispatcher.SendSignal(pinSignal);
				pinSignal.WaitEvent.WaitOne();
				PinRequestListener(pinSignal);
			}
			else
			{
				ShowDomainsView(true);
			}
		}

		private void PinRequestListener(PinCodeRequired pinSignal)
		{
			// The PIN is handed to the SecurityManager before empty domain storage and default
			// sync settings are written, so the domain list shown next starts empty.
			_SecurityManager.SetPin(pinSignal.Pin);
			SecureStorage.CreateEmptyDomains(pinSignal.Pin);
			SecureStorage.SetSyncSettings(new SyncSettings());
			ShowDomainsView(true);
		}

		[SignalListener(ExecutionStage.OnSignal)]
		private void OnShowDomains(ShowDomains signal)
		{
			// Fills the list that ShowDomainsView seeded as empty. When any domain is chosen for
			// photo uploading, the agent service is started as well, and repeated ShowDomains
			// signals do not start it twice.
			signal.Domains = SecureStorage.ReadDomains();
			var domainsToUpload = SecureStorage.ReadPhotoUploadingDomains();
			if (domainsToUpload.Any())
			{
				StartPhotoUploadAgentService();
			}
		}

		public void ShowDomainsView(bool openSingleDomain = false)
		{
			// The empty list keeps Domains non-null for listeners that run before OnShowDomains
			// reads the stored domains.
			var signal = new ShowDomains(openSingleDomain)
			{
				Domains = new List<DomainEntry>()
			};
			SignalDispatcher.SendSignal(signal);
		}

		/// <summary>
		/// Runs only when registering a domain failed, after the RegisterDomain listener threw.
		/// </summary>
		[SignalListener(ExecutionStage.OnFail)]
		static void DomainRegistrationErrorListener(RegisterDomain signal)
		{
			var message = ActivityContext.Resources.GetString(Resource.String.DomainRegistrationError);
			BaseActivity.ShowMessage(ActivityContext, message);
		}

		/// <summary>
		/// Returns the cached server for the domain, or logs in with the stored credentials. With
		/// no network the whole cache is cleared before the throw, so each domain logs in again
		/// once the device is back online. When Authenticate does not return true, the new uncached
		/// server is still returned. Each successful call ends with a PIN timeout check.
		/// </summary>
		CloudServer GetServer(DomainEntry domain)
		{
			CloudServer server;

			var isNetworkActive = CommonUtils.IsNetworkActive(ApplicationEngine.ActivityContext);
			if (!isNetworkActive)
			{
				lock (_Servers)
				{
					_Servers.Clear();
				}
				throw new Exception(NoNetworkErrorTitle);
			}

			// The photo upload thread and the listeners reach the cache at once, so each access
			// holds its lock; the login itself does not.
			bool isCached;
			lock (_Servers)
			{
				isCached = _Servers.TryGetValue(domain.Id, out server);
			}
			if (!isCached)
			{
				server = new CloudServer(domain);
				var domainInfo = SecureStorage.GetDomainInfo(domain);
				// The server is cached only once Authenticate returns true, so a refused or
				// unreachable login is tried again on the next call.
				if (server.Authenticate(domainInfo.UserName, domainInfo.Password) == true)
				{
					lock (_Servers)
					{
						_Servers[domain.Id] = server;
					}
				}
			}

			SecureStorage.CheckPinTimeout();
			return server;
		}

		private static string NormalizeUrl(string url)
		{
			if (!url.Contains("://"))
				url = string.Format("https://{0}", url);

			var uri = new Uri(url);
			var domain = uri.Host;

			return domain;
		}

		/// <summary>
		/// Copies the full list and removes each uploaded photo, using Photo's own equality. For
		/// example {a, b, c} minus {b} gives {a, c}. List.Remove drops only the first match, so a
		/// photo listed twice in allPhotos needs two uploaded entries to vanish.
		/// </summary>
		private IEnumerable<Photo> GetNotUploadedPhotos(IEnumerable<Photo> allPhotos, IEnumerable<Photo> uploadedPhotos)
		{
			var result = allPhotos.ToList();
			foreach (var item in uploadedPhotos)
			{
				result.Remove(item);
			}
			return result;
		}

		/// <summary>
		/// Uploads every photo not yet recorded for each photo-upload domain on a background
		/// thread.
		/// </summary>
		internal void UploadPhotos()
		{
			Async(() =>
				{
					// Wi-Fi counts only when the network is also active. A cell-only device with
					// cell sync disabled gets WifiUnavailable and returns early, so no
					// UploadingComplete is sent in that case.
					var isWifiActive = CommonUtils.IsNetworkActive(ActivityContext) && CommonUtils.IsWifiAvailable(ActivityContext);
					if (!isWifiActive && !SecureStorage.GetSyncSettings().IsCellSyncAllowed)
					{
						SignalDispatcher.SendSignal(new WifiUnavailable());
						return;
					}
					var uploadedPhotosByDomain = SecureStorage.ReadPhotoUploadingInfo();
					var allPhotos = _FileSystem.GetPhotos();

					System.Console.WriteLine(ActivityContext.ApplicationContext.GetType());
					var signal = new ShowPhotoUploadingProgress();
					// For each domain, makes sure a root folder named "Camera Rolls" exists before
					// any photo is sent to it.
					foreach (var domain in uploadedPhotosByDomain.Keys)
					{
						CloudServer server;
						try
						{
							server = GetServer(domain);
							var hasCameraRollFolder = server.GetFolderContent("/").Any(
								d => string.Equals(d.Name, "Camera Rolls"));
							if (!hasCameraRollFolder
							    && !server.CreateFolder("/", "Camera Rolls"))
							{
								// This break leaves the domain loop, so no later domain is
								// uploaded in this run either.
								SignalDispatcher.SendSignal(new UploadInterrupted(new DirectoryNotFoundException()));
								break;
							}
						}
						catch (Exception exception)
						{
							// As in Upload, no network or an unreachable server ends this domain as
							// UploadInterrupted instead of escaping this thread.
							SignalDispatcher.SendSignal(new UploadInterrupted(exception));
							continue;
						}
						// One progress signal object is reused. Its Domain and Photo are
						// overwritten for each photo, and the upload waits until the dispatcher's
						// callback confirms that the progress signal was handled.
						var notUploadedPhotos = GetNotUploadedPhotos(allPhotos, uploadedPhotosByDomain[domain]);
						foreach (var photo in notUploadedPhotos)
						{
							signal.Domain = domain;
							signal.Photo = photo;
							var wait = new ManualResetEvent(false);
							SignalDispatcher.SendSignal(signal, x => wait.Set());
							wait.WaitOne();
							wait.Dispose();

							// A failed, missing or canceled photo stops this domain's loop.
							// Because it is not recorded, it is offered again on the next run.
							var uploaded = Upload(photo, domain);
							if (!uploaded)
								break;

							// Recorded right after each success, so photos already sent are
							// skipped if the run is cut short later.
							SecureStorage.SavePhotoUploadingInfo(photo, domain);
						}
					}
					// Its Finalizer listener ends the long-operation dialog.
					var complete = new UploadingComplete();
					SignalDispatcher.SendSignal(complete);
				});
		}

		/// <summary>
		/// Returns true only when the server upload returned without throwing. Every false result
		/// has already been reported by a signal, except a user cancel, which is reported by
		/// nothing.
		/// </summary>
		private bool Upload(Photo photo, DomainEntry domain)
		{
			using (var fileStream = _FileSystem.GetPhoto(photo))
			{
				// A null stream means the photo can no longer be read; PhotoMissing carries its
				// name.
				if (fileStream == null)
				{
					var photoMissing = new PhotoMissing(photo.Name);
					SignalDispatcher.SendSignal(photoMissing);
					return false;
				}
				try
				{
					var name = Path.GetFileName(photo.Name);
					// GetServer is inside the try, so a lost network is also reported as
					// UploadInterrupted.
					GetServer(domain).UploadPhoto(name, fileStream, UploadProgressHandler);
				}
				catch (Exception exception)
				{
					// A cancel sets this flag before the server aborts, so the resulting exception
					// is swallowed silently and the flag is cleared for the next transfer.
					if (TransferCanceled)
					{
						TransferCanceled = false;
						return false;
					}
					var uploadInterrupted = new UploadInterrupted(exception);
					SignalDispatcher.SendSignal(uploadInterrupted);
					return false;
				}

				return true;
			}
		}

		public SignalDispatcher SignalDispatcher
		{
			get;
			private set;
		}

		/// <summary>
		/// Can block the caller during StartWork while it waits for the first PIN entry.
		/// </summary>
		public void Run()
		{
			StartWork();
		}

		public void ConfigurePhotoUploading(bool terminate = true)
		{
			// Reads the stored state on a background thread and sends it in SelectDomains for the
			// selection screen. A null domain list leaves the selection empty, and null sync
			// settings mean cell use is off.
			Async(() =>
			{
				var allDomains = SecureStorage.ReadDomains();
				IEnumerable<DomainEntry> selectedDomains = new DomainEntry[0];
				if (allDomains != null)
				{
					selectedDomains = SecureStorage.ReadPhotoUploadingDomains();
				}
				var syncSettings = SecureStorage.GetSyncSettings();
				var useCell = syncSettings != null && syncSettings.IsCellSyncAllowed;
				var signal = new SelectDomains(allDomains, selectedDomains, useCell);
				SignalDispatcher.SendSignal(signal);
			});
		}

		/// <summary>
		/// Saves the chosen domains and replaces the stored sync settings with a new object that
		/// carries only the cell flag.
		/// </summary>
		public void SetPhotoUploadingDomains(SelectDomains signal, bool terminate = true)
		{
			SecureStorage.SetPhotoUploadingDomains(signal.SelectedDomains);
			SecureStorage.SetSyncSettings(new SyncSettings{IsCellSyncAllowed = signal.UseCell});
			if (terminate)
			{
				var terminateApp = new TerminateApp();
				SignalDispatcher.SendSignal(terminateApp);
			}
		}

		public string GetNewVideoFilePath()
		{
			return _FileSystem.GetNewVideoFilePath();
		}

		public string GetVideoFolderFullPath()
		{			
            return _FileSystem.GetVideoFolderFullPath();
		}

		public string CreateNewPhotoTempPath()
		{
			return _FileSystem.GetNewPhotoFilePath();
		}

		public Stream GetVideoFile(string filePath)
		{
			return _FileSystem.GetVideoFile(filePath);
		}

		public void RemoveFile(string filePath)
		{
			// Splits a full path into its folder and file name, for example "/a/b/c.mp4" becomes
			// "/a/b" and "c.mp4", the form that IFileSystem.RemoveFile takes.
			_FileSystem.RemoveFile(Path.GetDirectoryName(filePath), Path.GetFileName(filePath));
		}

		public void ForcePin()
		{
			Async(() =>
			{
				SecureStorage.ReadDomains(true);
				SignalDispatcher.SendSignal(new PinForced());
			});
		}

		/// <summary>
		/// Shows an error dialog only when asked, using errorMessage when it is non-empty and the
		/// exception's own message otherwise. A failure whose inner exception carries the
		/// no-network text returns at once, which also skips the StopProgressDialog call at the
		/// end.
		/// </summary>
		public void ServerError(BaseSignal signal, bool showMessage, string errorMessage = null)
		{
			if (signal.Exception != null
				&& signal.Exception.InnerException != null
				&& string.Equals(signal.Exception.InnerException.Message, NoNetworkErrorTitle, StringComparison.InvariantCultureIgnoreCase))
			{
				return;
			}

			if (showMessage)
			{
                if (!string.IsNullOrEmpty(errorMessage))
				{
					BaseActivity.ShowMessage(ActivityContext, "Error", errorMessage, null);
				}
				else
				{
					BaseActivity.ShowMessage(ActivityContext, "Error", signal.Exception.Message, null);
                }
			}

			BaseActivity.StopProgressDialog();
		}

		void LocalError(BaseError error)
		{
			BaseActivity.ShowMessage(ActivityContext, "Error", error.ErrorMessage, null);
		}

		public static void StartLongOperation(bool disableUi = true)
		{
			BaseActivity.ShowLoading(ActivityContext);
		}

		public static void EndLongOperation()
		{
			BaseActivity.StopProgressDialog();
		}

		/// <summary>
		/// Builds the intent only when none is held, so repeated calls start the service once until
		/// StopPhotoUploadAgentService clears it.
		/// </summary>
		public void StartPhotoUploadAgentService()
		{
			if (_photoUploadAgentServiceIntent == null)
			{
				_photoUploadAgentServiceIntent = ActivityContext.GetPhotoUploadAgentServiceIntent();
				ActivityContext.StartService(_photoUploadAgentServiceIntent);
			}
		}

		public void StopPhotoUploadAgentService()
		{
			if (_photoUploadAgentServiceIntent != null)
			{
				ActivityContext.StopService(_photoUploadAgentServiceIntent);
				_photoUploadAgentServiceIntent = null;
			}
		}

		/// <summary>
		/// Pairs each server signal that opens the progress dialog with the stages that close it. A
		/// signal that opens the dialog needs a matching close registration here or in another
		/// listener that sends one of the closing signals.
		/// </summary>
		void InitLongOperationsListeners()
		{
			//Show long operation dialog
			SignalDispatcher.RegisterListener<RegisterDomain>(this, x => StartLongOperation());
			SignalDispatcher.RegisterListener<RequestFolderContent>(this, x => StartLongOperation());
			SignalDispatcher.RegisterListener<RemoveEntry>(this, x => StartLongOperation());
			SignalDispatcher.RegisterListener<RenameEntry>(this, x => StartLongOperation());
			SignalDispatcher.RegisterListener<SendEntry>(this, x => StartLongOperation());
			SignalDispatcher.RegisterListener<ShareAdd>(this, x => StartLongOperation());
			SignalDispatcher.RegisterListener<ShareRemove>(this, x => StartLongOperation());
			SignalDispatcher.RegisterListener<RestoreVersion>(this, x => StartLongOperation());
			SignalDispatcher.RegisterListener<RemoveVersion>(this, x => StartLongOperation());
			SignalDispatcher.RegisterListener<CreateFolder>(this, x => StartLongOperation());
			SignalDispatcher.RegisterListener<CancelTransfer>(this, x => StartLongOperation());

			//End long operation dialog
			SignalDispatcher.RegisterListener<ShowDomains>(this, x => EndLongOperation(), ExecutionStage.Finalizer);
			// A failed registration has no later ShowDomains, so the dialog is closed on failure
			// instead.
			SignalDispatcher.RegisterListener<RegisterDomain>(this, x => EndLongOperation(), ExecutionStage.OnFail);
			SignalDispatcher.RegisterListener<CancelTransfer>(this, x => EndLongOperation(), ExecutionStage.Finalizer);


			// ShowFile is closed before its own listener opens the file in another app.
			SignalDispatcher.RegisterListener<ShowFile>(this, x => EndLongOperation(), ExecutionStage.BeforeSignal);
			SignalDispatcher.RegisterListener<RequestLocalFolderContent>(this, x => EndLongOperation(), ExecutionStage.Finalizer);
			SignalDispatcher.RegisterListener<ShowFolderContent>(this, x => EndLongOperation(), ExecutionStage.Finalizer);

		    SignalDispatcher.RegisterListener<UploadingComplete>(this, x => EndLongOperation(), ExecutionStage.Finalizer);

            SignalDispatcher.RegisterListener<EntryCollectionChanged>(this, x => EndLongOperation(), ExecutionStage.Finalizer);
			SignalDispatcher.RegisterListener<ShareEntry>(this, x => EndLongOperation(), ExecutionStage.Finalizer);
			SignalDispatcher.RegisterListener<ShareAdd>(this, x => EndLongOperation(), ExecutionStage.Finalizer);
			SignalDispatcher.RegisterListener<ShareRemove>(this, x => EndLongOperation(), ExecutionStage.Finalizer);

			// Closes the dialog for failed version signals, which register no Finalizer close
			// here.
			SignalDispatcher.RegisterListener<EntryVersionAwareSignal>(this, x => EndLongOperation(), ExecutionStage.OnFail);

			SignalDispatcher.RegisterListener<SendEntry>(this, x => EndLongOperation(), ExecutionStage.Finalizer);
            SignalDispatcher.RegisterListener<CreateFolder>(this, x => EndLongOperation(), ExecutionStage.Finalizer);
		}

		[SignalListener(ExecutionStage.OnSignal)]
		void RegisterDomainListener(WelroNia.Core.Signals.RegisterDomain signal)
		{
			var domain = NormalizeUrl(signal.Url);
			var id = signal.Id;

			if (id == Guid.Empty)
			{
				id = Guid.NewGuid();
			}

			var cloudDomain = new DomainEntry
			{
				Id = id,
				Title = signal.Title,
				Domain = domain
			};

			var server = new CloudServer(cloudDomain);
			var isAuthenticated = server.Authenticate(signal.UserName, signal.Password);

			if (isAuthenticated == true)
			{
				lock (_Servers)
				{
					_Servers[id] = server;
				}
				var domainInfo = new DomainInfo
				{
					UserName = signal.UserName,
					Password = signal.Password
				};

				SecureStorage.SetDomainInfo(cloudDomain, domainInfo);

				var showDomains = new ShowDomains();
				SignalDispatcher.SendSignal(showDomains);
			}
			else
			{
				// Only an explicit false result marks a credentials error. The throw sends the
				// signal to its OnFail listeners, which show the registration error and close the
				// dialog.
				signal.IsAuthenticationError = isAuthenticated == false;
				throw new CommunicationException();
			}
		}

		[SignalListener(ExecutionStage.OnSignal)]
		void OnEditDomainDetails(EditDomainDetails signal)
		{
			// An empty id means a new domain, so there are no stored credentials to fill in.
			if (signal.Id != Guid.Empty)
			{
				var domainEntry = new DomainEntry
				{
					Domain = signal.Domain,
					Title = signal.Title,
					Id = signal.Id
				};
				var domainInfo = GetDomainSecurityInfo(domainEntry);
				signal.UserName = domainInfo.UserName;
				signal.Password = domainInfo.Password;
			}
		}

		[SignalListener(ExecutionStage.OnSignal)]
		void RequestFolderContentListener(WelroNia.Core.Signals.RequestFolderContent signal)
		{
			// Sends the listing onward in ShowFolderContent, whose Finalizer closes the dialog
			// that RequestFolderContent opened.
			var server = GetServer(signal.Domain);
			var content = server.GetFolderContent(signal.RelativePath);

			var folderContent = new ShowFolderContent(signal.Domain, signal.RelativePath, content);
			SignalDispatcher.SendSignal(folderContent);
		}

		[SignalListener(ExecutionStage.BeforeSignal)]
		void ShowFileListener(ShowFile signal)
		{
			try
			{
				// Android throws ActivityNotFoundException when no installed app can handle the
				// file's intent, and that is shown as a message instead of a failure.
				_FileSystem.ExecuteFile(signal.FileName, signal.IsPersisted);
			}
			catch (ActivityNotFoundException)
			{
				BaseActivity.ShowMessage(ActivityContext, ActivityContext.Resources.GetString(Resource.String.NoApplicationToHanfleFile));
			}
		}

		[SignalListener(ExecutionStage.OnSignal)]
		void ApplicationLockedListener(ApplicationLocked signal)
		{
			// Stops the upload service and clears local files before the app is killed, and marks
			// that the next start runs through the splash screen.
			StopPhotoUploadAgentService();
			_FileSystem.Clear();
			BaseActivity.IsNeedRunFromSplash = true;
			BaseActivity.KillApp();
		}

		void DownloadProgressHandler(int progress)
		{
			var downloadProgress = new DownloadProgress(progress);
			SignalDispatcher.SendSignal(downloadProgress);
		}

		[SignalListener(ExecutionStage.OnSignal)]
		void OnRequestFileContent(RequestFileContent signal)
		{
			// This is outside the try, so a no-network failure always reaches the OnFail handler,
			// which drops it silently.
			var server = GetServer(signal.Domain);

			try
			{
				var relativePath = signal.RelativePath.Trim('/');
				if (!signal.IsPersistentDownload)
				{
					var fileName = Path.GetFileName(relativePath);
					using (var fileStream = _FileSystem.CreateTemporaryDownloadStream(fileName))
					{
						server.DownloadFile(fileStream, relativePath, DownloadProgressHandler);
					}
					var showFile = new ShowFile(fileName);
					SignalDispatcher.SendSignal(showFile);
				}
				else
				{
					var domainName = signal.Domain.Domain;
					var pathWithDomainFolder = Path.Combine(domainName, relativePath);
					using (var fileStream = _FileSystem.CreateDownloadStream(pathWithDomainFolder))
					{
						server.DownloadFile(fileStream, relativePath, DownloadProgressHandler);
					}
					var requestLocalFolderContent = new RequestLocalFolderContent();
					SignalDispatcher.SendSignal(requestLocalFolderContent);
				}
			}
			catch (Exception)
			{
				// After a cancel the partial file is deleted and the error is swallowed. Any other
				// error is rethrown so the OnFail listener shows the download error message.
				if (TransferCanceled)
				{
					DeleteDownloadedFile(signal);
					TransferCanceled = false;
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Rebuilds the same two locations that OnRequestFileContent wrote to, so a canceled
		/// download leaves no partial file behind.
		/// </summary>
		void DeleteDownloadedFile(RequestFileContent signal)
		{
			var relativePath = signal.RelativePath.Trim('/');
			if (!signal.IsPersistentDownload)
			{
				// The temp stream was created by file name only.
				_FileSystem.RemoveFile(string.Empty, Path.GetFileName(relativePath));
			}
			else
			{
				_FileSystem.RemoveFile(signal.Domain.Domain, relativePath);
			}
		}

		[SignalListener(ExecutionStage.OnSignal)]
		void RemoveDomainListener(RemoveDomain signal)
		{
			SecureStorage.RemoveDomain(signal.Domain);

			var showDomains = new ShowDomains();
			SignalDispatcher.SendSignal(showDomains);
		}

		[SignalListener(ExecutionStage.OnSignal)]
		void RenameEntryListener(RenameEntry signal)
		{
			// An unchanged name skips the server. EntryCollectionChanged is still sent, because
			// its Finalizer closes the dialog that RenameEntry opened.
			if (string.Equals(signal.FileName, signal.NewFileName))
			{
				var collectionChanged = new EntryCollectionChanged(signal);
				SignalDispatcher.SendSignal(collectionChanged);
				return;
			}

			var server = GetServer(signal.Domain);
			var renameSuccessful = server.RenameEntry(signal.FileName, signal.RelativePath, signal.NewFileName);

			if (renameSuccessful)
			{
				var collectionChanged = new EntryCollectionChanged(signal);
				SignalDispatcher.SendSignal(collectionChanged);
			}
			else
			{
				var renameEntryFailed = new RenameEntryFailed(signal);
				SignalDispatcher.SendSignal(renameEntryFailed);
			}
		}


		[SignalListener(ExecutionStage.OnSignal)]
		void RemoveLocalEntryListener(RemoveLocalEntry signal)
		{
			if (signal.IsFolder)
			{
				_FileSystem.RemoveFolder(signal.RelativePath, signal.EntryName);
			}
			else
			{
				_FileSystem.RemoveFile(signal.RelativePath, signal.EntryName);
			}

			// Refreshes the same folder that held the removed entry.
			SignalDispatcher.SendSignal(new RequestLocalFolderContent(signal.RelativePath));
		}

		[SignalListener(ExecutionStage.OnSignal)]
		void RenameLocalEntryListener(RenameLocalEntry signal)
		{
			// Any rename error becomes RenameLocalEntryFailed, which LocalError shows as a dialog;
			// the folder is refreshed only after a successful rename.
			try
			{
				if (signal.IsFolder)
				{
					_FileSystem.RenameFolder(signal.RelativePath, signal.EntryName, signal.NewFileName);
				}
				else
				{
					_FileSystem.RenameFile(signal.RelativePath, signal.EntryName, signal.NewFileName);
				}
				SignalDispatcher.SendSignal(new RequestLocalFolderContent(signal.RelativePath));
			}
			catch (Exception)
			{
				var renameError = new RenameLocalEntryFailed(signal);
				SignalDispatcher.SendSignal(renameError);
			}
		}

		[SignalListener(ExecutionStage.OnSignal)]
		void RequestLocalFolderContentListener(RequestLocalFolderContent signal)
		{
			var relativePath = signal.RelativePath;

			var result = new ShowLocalFolderContent(relativePath, _FileSystem.GetLocalStorageFiles(relativePath));
			SignalDispatcher.SendSignal(result);
		}

		[SignalListener(ExecutionStage.OnSignal)]
		void RemoveEntryListener(RemoveEntry signal)
		{
			// Success refreshes through EntryCollectionChanged; a false result sends
			// RemoveEntryFailed.
			var removeSuccessfull = GetServer(signal.Domain).RemoveEntry(signal.FileName, signal.RelativePath);

			if (removeSuccessfull)
			{
				var collectionChanged = new EntryCollectionChanged(signal);
				SignalDispatcher.SendSignal(collectionChanged);
			}
			else
			{
				var removeError = new RemoveEntryFailed(signal);
				SignalDispatcher.SendSignal(removeError);
			}
		}

		[SignalListener(ExecutionStage.OnSignal)]
		void OnSendEntry(SendEntry signal)
		{
			var server = GetServer(signal.Domain);
			server.Send(signal.Period, signal.Mail, signal.Message, signal.SendNotification, 
			            signal.Domain, signal.RelativePath, signal.FileName);
		}

		[SignalListener(ExecutionStage.OnSignal)]
		void OnShareAdd(ShareAdd signal)
		{
			var server = GetServer(signal.Domain);
			// The sharing state the server returns is written back onto the signal, so later
			// stages of the same signal can read it.
			var sharingInfo = server.ShareAdd(signal.Domain, signal.RelativePath, signal.FileName, 
			                                  signal.UserName, signal.SendNotification);
			signal.Sharing = sharingInfo;
		}

		[SignalListener(ExecutionStage.OnSignal)]
		void OnShareRemove(ShareRemove signal)
		{
			var server = GetServer(signal.Domain);
			var sharingInfo = server.ShareRemove(signal.Domain, signal.RelativePath, signal.FileName, signal.UserName);
			signal.Sharing = sharingInfo;
		}

		[SignalListener(ExecutionStage.OnSignal)]
		void RestoreVersionListener(RestoreVersion signal)
		{
			// A null result leaves signal.Result as it was.
			var versions = GetServer(signal.Domain).RestoreVersion(signal.Domain, signal.RelativePath, signal.FileName, signal.Version);
			if (versions != null)
			{
				signal.Result = versions;
			}
		}

		[SignalListener(ExecutionStage.OnSignal)]
		void RemoveVersionListener(RemoveVersion signal)
		{
			var versions = GetServer(signal.Domain).RemoveVersion(signal.Domain, signal.RelativePath, signal.FileName, signal.Version);
			if (versions != null)
			{
				signal.Result = versions;
			}
		}

		[SignalListener(ExecutionStage.OnSignal)]
		void OnCreateFolder(CreateFolder signal)
		{
			var server = GetServer(signal.Domain);
			// The result of CreateFolder is not checked. The parent folder is listed again either
			// way.
			server.CreateFolder(signal.RelativePath, signal.FileName);

			SignalDispatcher.SendSignal(new RequestFolderContent(signal.Domain, signal.RelativePath));
		}

		void UploadProgressHandler(int progress)
		{
			// Checks the PIN timeout on every progress report, so a long upload is not exempt from
			// the check that GetServer makes before a transfer starts.
			SecureStorage.CheckPinTimeout();
			var uploadProgress = new UploadProgress(progress);
			SignalDispatcher.SendSignal(uploadProgress);
		}

		[SignalListener(ExecutionStage.OnSignal)]
		void UploadFileListener(UploadFile signal)
		{
			var server = GetServer(signal.Domain);
			// The stream stays owned by the signal and is disposed by UploadFileFinalizer, not
			// here.
			server.UploadFile(signal.RelativePath, signal.FileName, signal.FileStream, UploadProgressHandler);
		}

		/// <summary>
		/// Runs after all listeners have finished, so the stream the caller handed over is disposed
		/// and a cancel's flag is reset even when the upload threw.
		/// </summary>
		[SignalListener(ExecutionStage.Finalizer)]
		void UploadFileFinalizer(UploadFile signal)
		{
			TransferCanceled = false;
			if (signal.FileStream != null)
			{
				signal.FileStream.Dispose();
			}
		}

		[SignalListener(ExecutionStage.OnSignal)]
		internal void OnCancelTransfer(CancelTransfer signal)
		{
			// The flag is set before the server call, so a transfer thread that throws because of
			// the abort already sees it in its catch block.
			TransferCanceled = true;
			GetServer(signal.Domain).CancelDownload();
		}

		/// <summary>
		/// Returns the stored credentials for a domain; OnEditDomainDetails uses it to fill in the
		/// edit form.
		/// </summary>
		public DomainInfo GetDomainSecurityInfo(DomainEntry domainEntry)
		{
			return SecureStorage.GetDomainInfo(domainEntry);
		}
	}
}
