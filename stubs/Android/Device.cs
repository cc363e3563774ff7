// Stand-in for the device and its OS: one UI thread, the app's activity stack, its resources and
// manifest, the device folder, the network, the other apps an intent reaches (viewer, chooser,
// camera, contacts), notifications and services. DeviceConsole.cs prints it and takes commands.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;

namespace Android
{
    public static partial class Device
    {
        /// <summary>A request to another app that waits for the console's "pick".</summary>
        internal class Pending
        {
            public string App;
            public Intent Intent;
            public Activity Caller;
            public int RequestCode;
        }

        static readonly BlockingCollection<Action> Queue = new BlockingCollection<Action>();
        static readonly List<Activity> Stack = new List<Activity>();
        static readonly Dictionary<Type, Service> Services = new Dictionary<Type, Service>();
        static readonly SortedDictionary<int, Notification> Notifications = new SortedDictionary<int, Notification>();
        static Thread _uiThread;
        static int _serviceStarts;

        public static string Dir { get; private set; }
        public static Resources Resources { get; private set; }
        public static string PackageName { get; private set; }
        public static string VersionName { get; private set; }
        public static int LabelRes { get; private set; }
        public static Application Application { get; } = new Application();

        /// <summary>"wifi", "cell" or "off".</summary>
        public static string Network { get; set; } = "wifi";

        public static bool InBackground { get; private set; }

        /// <summary>The other app in front (viewer, chooser, camera, contacts), if any.</summary>
        internal static string Foreign { get; private set; }

        internal static Pending Waiting { get; private set; }

        internal static Activity Top
        {
            get { return Stack.LastOrDefault(); }
        }

        public static string AndroidId
        {
            get
            {
                var file = Path.Combine(Dir, "android_id");
                if (!File.Exists(file))
                {
                    File.WriteAllText(file, Guid.NewGuid().ToString("N").Substring(0, 16));
                }
                return File.ReadAllText(file);
            }
        }

        /// <summary>
        /// Loads the app from its assembly (its Resource class, and Resources/ and
        /// Properties/AndroidManifest.xml beside it), starts its MainLauncher activity and runs
        /// the UI thread and the console until "quit".
        /// </summary>
        public static void Run(Assembly app)
        {
            Dir = Path.GetFullPath(Environment.GetEnvironmentVariable("WELRONIA_DEVICE_DIR") ?? "device");
            Directory.CreateDirectory(Dir);
            var folder = Path.GetDirectoryName(app.Location);

            var resource = app.GetTypes().First(t => t.Name == "Resource" && t.GetNestedType("Layout") != null);
            var ids = new Dictionary<string, int>();
            foreach (var kind in resource.GetNestedTypes())
                foreach (var field in kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                    ids[kind.Name.ToLowerInvariant() + "/" + field.Name] = (int)field.GetValue(null);
            var strings = XDocument.Load(Path.Combine(folder, "Resources", "values", "Strings.xml")).Root.Elements("string")
                .ToDictionary(e => (string)e.Attribute("name"), e => e.Value.Replace("\\'", "'").Replace("\\n", "\n"));
            Resources = new Resources(ids, strings, Path.Combine(folder, "Resources"));
            Android.Runtime.ResourceIdManager.AppResource = resource;

            var manifest = XDocument.Load(Path.Combine(folder, "Properties", "AndroidManifest.xml")).Root;
            var ns = Android.Views.LayoutInflater.AndroidNs;
            PackageName = (string)manifest.Attribute("package");
            VersionName = (string)manifest.Attribute(ns + "versionName");
            var label = (string)manifest.Element("application")?.Attribute(ns + "label");
            LabelRes = label != null && label.StartsWith("@string/") ? Resources.IdOf("string", label.Substring(8)) : 0;

            var launcher = app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            _uiThread = new Thread(Loop) { Name = "ui" };
            _uiThread.Start();
            StartActivity(new Intent(Application, launcher), null, -1);
            ReadCommands();
        }

        static void Loop()
        {
            foreach (var action in Queue.GetConsumingEnumerable())
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Console.WriteLine("FATAL EXCEPTION: " + e);
                    Environment.Exit(1);
                }
                PrintScreenIfChanged();
            }
        }

        internal static void Post(Action action)
        {
            Queue.Add(action);
        }

        public static void RunOnUiThread(Action action)
        {
            if (Thread.CurrentThread == _uiThread) action();
            else Post(action);
        }

        /// <summary>The other app that answers an intent, or null where the device has none.</summary>
        internal static string AppFor(Intent intent)
        {
            switch (intent.Action)
            {
                // Any view intent is answered, whatever its data type, while Android throws
                // ActivityNotFoundException when no installed app handles the type.
                case Intent.ActionView: return "viewer";
                case Intent.ActionChooser: return intent.Target.Action == Intent.ActionGetContent ? "chooser" : null;
                case Intent.ActionGetContent: return "chooser";
                case Android.Provider.MediaStore.ActionImageCapture:
                case Android.Provider.MediaStore.ActionVideoCapture: return "camera";
                case Intent.ActionPick: return intent.Type == "vnd.android.cursor.dir/email_v2" ? "contacts" : null;
                default: return null;
            }
        }

        internal static void StartActivity(Intent intent, Activity caller, int requestCode)
        {
            if (intent.Component == null)
            {
                var app = AppFor(intent);
                if (app == null) throw new ActivityNotFoundException("No Activity found to handle " + intent.Action);
                Post(() =>
                {
                    Cover();
                    var viewed = app == "viewer" ? intent.Data.Path + " (" + intent.Type + ")" : null;
                    Foreign = viewed != null ? "viewer: " + viewed : app + ": waiting for pick";
                    Waiting = viewed != null ? null : new Pending { App = app, Intent = intent, Caller = caller, RequestCode = requestCode };
                    Console.WriteLine("[" + app + "] " + (viewed ?? "opened"));
                });
                return;
            }
            Post(() =>
            {
                InBackground = false;
                if ((intent.Flags & ActivityFlags.ClearTop) != 0)
                {
                    var existing = Stack.FindIndex(a => a.GetType() == intent.Component);
                    while (existing >= 0 && Stack.Count > existing) Destroy(Stack.Last());
                }
                Cover();
                var activity = (Activity)Activator.CreateInstance(intent.Component);
                activity.Intent = intent;
                Stack.Add(activity);
                // OnCreate always gets a null bundle, as no instance state is ever saved here,
                // while Android passes the saved state when it recreates an activity.
                activity.OnCreate(null);
                if (activity.IsFinishing) return;
                activity.OnStart();
                activity.OnResume();
            });
        }

        /// <summary>The top activity is covered: it stops, and goes if it keeps no history.</summary>
        static void Cover()
        {
            var top = Top;
            Foreign = null;
            if (top == null) return;
            top.OnStop();
            if (top.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true) Destroy(top);
        }

        /// <summary>
        /// No destroy callback runs when an activity leaves the stack, unlike Android, which calls
        /// OnDestroy.
        /// </summary>
        static void Destroy(Activity activity)
        {
            activity.IsFinishing = true;
            activity.Dialogs.Clear();
            Stack.Remove(activity);
        }

        internal static void Finish(Activity activity)
        {
            RunOnUiThread(() =>
            {
                if (activity.IsFinishing) return;
                var wasTop = activity == Top && Foreign == null;
                if (wasTop) activity.OnStop();
                Destroy(activity);
                if (wasTop) Resume();
            });
        }

        /// <summary>The top activity comes back to the front.</summary>
        static void Resume()
        {
            Foreign = null;
            var top = Top;
            if (top == null) return;
            top.OnRestart();
            if (top != Top || top.IsFinishing) return;
            top.OnStart();
            top.OnResume();
        }

        /// <summary>The other app in front returns with its answer (data null: cancelled).</summary>
        internal static void Return(Intent data)
        {
            var waiting = Waiting;
            Waiting = null;
            if (waiting != null && waiting.Caller != null && waiting.RequestCode >= 0 && Stack.Contains(waiting.Caller))
            {
                // The result arrives before OnRestart and OnStart, whereas Android delivers
                // OnActivityResult just before OnResume.
                waiting.Caller.OnActivityResult(waiting.RequestCode, data == null ? Result.Canceled : Result.Ok, data);
            }
            Resume();
        }

        internal static void MoveTaskToBack()
        {
            // Only the flag is set, so the top activity gets no OnStop, unlike Android, where a
            // task moved to the back stops its visible activity.
            RunOnUiThread(() => InBackground = true);
        }

        internal static void ShowDialog(Dialog dialog)
        {
            RunOnUiThread(() =>
            {
                // A dialog whose context is not an activity is shown over the top activity, while
                // Android throws a BadTokenException for a dialog built on the application
                // context.
                var owner = dialog.Context as Activity ?? Top;
                if (owner != null && !owner.Dialogs.Contains(dialog)) owner.Dialogs.Add(dialog);
            });
        }

        internal static void DismissDialog(Dialog dialog)
        {
            RunOnUiThread(() => Stack.ForEach(a => a.Dialogs.Remove(dialog)));
        }

        internal static void Notify(int id, Notification notification)
        {
            lock (Notifications) Notifications[id] = notification;
            Console.WriteLine("[notification] " + notification.TickerText + " - " + notification.Text);
        }

        internal static void CancelNotification(int id)
        {
            lock (Notifications) Notifications.Remove(id);
        }

        /// <summary>Taps the newest notification: its PendingIntent starts the activity.</summary>
        internal static void TapNotification()
        {
            Notification newest;
            lock (Notifications)
            {
                newest = Notifications.Values.LastOrDefault();
                if (newest != null && (newest.Flags & NotificationFlags.AutoCancel) != 0)
                    Notifications.Remove(Notifications.First(n => n.Value == newest).Key);
            }
            if (newest == null) Console.WriteLine("[notification] none");
            else StartActivity(newest.Intent.Intent, null, -1);
        }

        internal static void StartService(Intent intent)
        {
            Service service;
            lock (Services)
            {
                // The service is created, and OnCreate and OnStart run at once on the calling
                // thread, whereas Android posts these callbacks to the main thread.
                if (!Services.TryGetValue(intent.Component, out service))
                {
                    service = (Service)Activator.CreateInstance(intent.Component);
                    Services[intent.Component] = service;
                    service.OnCreate();
                }
            }
            Console.WriteLine("[service] started " + intent.Component.Name);
            service.OnStart(intent, Interlocked.Increment(ref _serviceStarts));
        }

        internal static bool StopService(Intent intent)
        {
            Service service;
            lock (Services)
            {
                if (!Services.Remove(intent.Component, out service)) return false;
            }
            // OnDestroy likewise runs on the calling thread, not on the main thread as on Android.
            service.OnDestroy();
            Console.WriteLine("[service] stopped " + intent.Component.Name);
            return true;
        }

        /// <summary>contacts.txt in the device folder, "Name &lt;mail&gt;" a line: [id, name, mail].</summary>
        internal static List<string[]> Contacts()
        {
            var file = Path.Combine(Dir, "contacts.txt");
            var lines = File.Exists(file) ? File.ReadAllLines(file).Where(l => l.Contains('<')).ToList() : new List<string>();
            return lines.Select((l, i) => new[]
            {
                (i + 1).ToString(), l.Substring(0, l.IndexOf('<')).Trim(), l.Substring(l.IndexOf('<') + 1).TrimEnd().TrimEnd('>')
            }).ToList();
        }
    }
}
