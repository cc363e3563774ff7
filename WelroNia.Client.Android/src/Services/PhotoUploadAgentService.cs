/*
 * Runs as a started service that checks at intervals for photos newer than a stored timestamp.
 * When it finds any, it posts a notification that opens PhotoUploadingActivity. OnStart arms a
 * timer that runs ProcessNewPhotos at once and then every 30 minutes, on a timer thread rather
 * than the UI thread. The timestamp is read from an XML-serialized DateTime file through
 * BaseActivity.FileSystem. The static SetLastCheckdate writes that file and also a
 * shared-preferences string, so other code can update it with just a context. OnDestroy removes
 * the notification and stops the timer.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using Android.App;
using Android.Content;
using Android.OS;
using WelroNia.Core.Signals;

namespace WelroNia.Client.Android.Services
{
    [Service]
    public class PhotoUploadAgentService : Service
    {
        /// <summary>
        /// Used both as the PendingIntent request code and as the notification id, so each Notify
        /// replaces the previous notification and the Cancel in OnDestroy removes it.
        /// </summary>
        private const int NotificationId = 0;
        private Timer _timer;
        private int _checkPeriod;

        private const string LastCheckDate = "LastCheckDate";
        private const int ServiceCheckPeriodInMinutes = 30;
        /// <summary>
        /// File that GetLastCheckdate reads and SetLastCheckdate writes; it holds one
        /// XML-serialized DateTime.
        /// </summary>
        private const string LastSyncTimeFileName = "settings.settings";

        private ISharedPreferences _settings;
        private NotificationManager _notificationMgr;

        public override void OnCreate()
        {
            _settings = GetAppSharedPreferences(this, this.Application);
            _notificationMgr = (NotificationManager)GetSystemService(NotificationService);
            base.OnCreate();
        }

        /// <summary>
        /// Static so SetLastCheckdate can reach the same preferences without a service instance;
        /// the preferences file is named after the package and opened in private mode.
        /// </summary>
        public static ISharedPreferences GetAppSharedPreferences(Context context, Application appObj)
        {
            return context.GetSharedPreferences(appObj.PackageName, FileCreationMode.Private);
        }

        public override void OnStart(Intent intent, int startId)
        {
            base.OnStart(intent, startId);
            // 30 minutes gives 1,800,000 ms, which fits in an int.
            _checkPeriod = (int)TimeSpan.FromMinutes(ServiceCheckPeriodInMinutes).TotalMilliseconds;
            // Due time 0 runs the first check immediately; each OnStart replaces the previous
            // timer, so one timer runs.
            _timer?.Dispose();
            _timer = new Timer(ProcessNewPhotos, null, 0, _checkPeriod);
        }

        private void ProcessNewPhotos(object state)
        {
            var lastCheckDate = GetLastCheckdate();
            var photosDir = global::Android.OS.Environment.GetExternalStoragePublicDirectory(global::Android.OS.Environment.DirectoryDcim).AbsolutePath;
            var photos = BaseActivity.FileSystem.GetPhotos();
            // The comparison is strict, so a photo stamped exactly at the stored date is not
            // counted; with the DateTime.MinValue fallback, every photo counts.
            int photosCount = photos.Count(p => p.CreationTime > lastCheckDate);
            if (photosCount > 0)
            {
                var notification = new Notification(Resource.Drawable.icon, Resources.GetString(Resource.String.NotificationNewPhotoHasArrived))
                {
                    Flags = NotificationFlags.AutoCancel
                };
                var title = Resources.GetString(Resource.String.NotificationTitleNewPhotoHasArrived);
                var text = Resources.GetString(Resource.String.NotificationDescritionNewPhotoHasArrived);
                // OneShot lets the pending intent be sent only once.
                var pendingIntent = PendingIntent.GetActivity(this, NotificationId, new Intent(this, typeof(PhotoUploadingActivity)), PendingIntentFlags.OneShot);
                notification.SetLatestEventInfo(this, title, text, pendingIntent);
                _notificationMgr.Notify(NotificationId, notification);
            }
        }

        /// <summary>
        /// Falls back to DateTime.MinValue on any failure. That includes a new, empty file created
        /// by OpenOrCreate, which holds no XML to deserialize.
        /// </summary>
        private DateTime GetLastCheckdate()
        {
            var date = DateTime.MinValue;
            try
            {
                using (var stream = BaseActivity.FileSystem.OpenFile(LastSyncTimeFileName, FileMode.OpenOrCreate))
                {
                    var serializer = new XmlSerializer(typeof(DateTime));
                    date = (DateTime)serializer.Deserialize(stream);
                }
            }
            catch (Exception)
            {
            }
            return date;
        }

        public static void SetLastCheckdate(Context context, Application appObj, DateTime date)
        {
            try
            {
                using (var stream = BaseActivity.FileSystem.OpenFile(LastSyncTimeFileName, FileMode.OpenOrCreate))
                {
                    var serializer = new XmlSerializer(typeof(DateTime));
                    serializer.Serialize(stream, date);
                }
            }
            catch (Exception)
            {
            }
            // The preferences are written whether or not the file write succeeded, because the
            // file exceptions are swallowed above.
            var settings = GetAppSharedPreferences(context, appObj);
            var editor = settings.Edit();
            // Stored as an invariant-culture string, so the text format does not depend on the
            // device locale.
            editor.PutString(LastCheckDate, date.ToString(CultureInfo.InvariantCulture));
            editor.Commit();
        }

        public override void OnDestroy()
        {
            _notificationMgr.Cancel(NotificationId);
            base.OnDestroy();
            _timer.Dispose();
        }

        public override IBinder OnBind(Intent intent)
        {
            // Returning null means the service cannot be bound and runs only when started.
            return null;
        }
    }
}
