// Stand-in for Android.Content (with .PM and .Res): contexts, intents, resources, package data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Database;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        NewTask = 0x10000000,
        ClearTop = 0x04000000
    }

    public enum FileCreationMode
    {
        Private = 0
    }

    public class ActivityNotFoundException : Exception
    {
        public ActivityNotFoundException(string message) : base(message)
        {
        }
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; private set; }
    }

    public class ComponentName : Java.Lang.Object
    {
        public ComponentName(string packageName, string className)
        {
            PackageName = packageName;
            ClassName = className;
        }

        public string PackageName { get; private set; }

        public string ClassName { get; private set; }
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionPick = "android.intent.action.PICK";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string CategoryOpenable = "android.intent.category.OPENABLE";

        internal readonly Dictionary<string, object> Extras = new Dictionary<string, object>();

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(Context context, Type type)
        {
            Component = type;
        }

        public string Action { get; set; }

        public string Type { get; private set; }

        public Android.Net.Uri Data { get; set; }

        public ActivityFlags Flags { get; private set; }

        /// <summary>The app class this intent names, when it names one.</summary>
        internal Type Component { get; private set; }

        internal Intent Target { get; private set; }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent SetType(string type)
        {
            Type = type;
            return this;
        }

        public Intent SetDataAndType(Android.Net.Uri data, string type)
        {
            Data = data;
            Type = type;
            return this;
        }

        /// <summary>
        /// The category is dropped, while Android adds it and uses it when resolving the intent.
        /// </summary>
        public Intent AddCategory(string category)
        {
            return this;
        }

        public Intent PutExtra(string name, Android.Net.Uri value)
        {
            Extras[name] = value;
            return this;
        }

        public Intent PutExtra(string name, int value)
        {
            Extras[name] = value;
            return this;
        }

        public static Intent CreateChooser(Intent target, string title)
        {
            return new Intent(ActionChooser) { Target = target };
        }

        public ComponentName ResolveActivity(PackageManager packageManager)
        {
            // packageManager is ignored, and the returned class name is the intent's action, not
            // the class of the activity that Android would start.
            return Component != null || Device.AppFor(this) != null ? new ComponentName(Device.PackageName, Action) : null;
        }
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        bool Commit();
    }

    public interface ISharedPreferences
    {
        ISharedPreferencesEditor Edit();
    }

    /// <summary>Preferences kept as "key=value" lines in the device's shared_prefs folder.</summary>
    class SharedPreferences : ISharedPreferences, ISharedPreferencesEditor
    {
        readonly string _path;
        readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        public SharedPreferences(string name)
        {
            _path = Path.Combine(Device.Dir, "shared_prefs", name + ".txt");
            if (File.Exists(_path))
            {
                foreach (var line in File.ReadAllLines(_path))
                {
                    var at = line.IndexOf('=');
                    _values[line.Substring(0, at)] = line.Substring(at + 1);
                }
            }
        }

        /// <summary>
        /// Returns the preferences object itself, so PutString changes the values at once even
        /// without Commit, while Android's editor keeps changes apart until Commit or Apply.
        /// </summary>
        public ISharedPreferencesEditor Edit() { return this; }

        public ISharedPreferencesEditor PutString(string key, string value)
        {
            _values[key] = value;
            return this;
        }

        public bool Commit()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            File.WriteAllLines(_path, _values.Select(v => v.Key + "=" + v.Value));
            return true;
        }
    }

    public class ContentValues : Java.Lang.Object
    {
        readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        public void Put(string key, string value)
        {
            _values[key] = value;
        }
    }

    /// <summary>
    /// Answers the contacts app's email rows ("content://com.android.contacts/data/emails/N") and
    /// file URIs; the device's media store is not kept.
    /// </summary>
    public class ContentResolver : Java.Lang.Object
    {
        public ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            var emails = Android.Provider.ContactsContract.CommonDataKinds.Email.ContentUri.ToString();
            if (!uri.ToString().StartsWith(emails))
            {
                throw new ArgumentException("no provider for " + uri);
            }
            // Only display_name and data1 are read from the contact; every other column name,
            // asked for or default, yields the row id. selection and sortOrder are ignored.
            var columns = projection ?? new[] { "_id", "display_name", "data1", "contact_id" };
            var id = uri.ToString() == emails ? selectionArgs[0] : uri.LastPathSegment;
            var rows = Device.Contacts()
                .Where(c => c[0] == id)
                .Select(c => columns.Select(col => col == "display_name" ? c[1] : col == "data1" ? c[2] : c[0]).ToArray())
                .ToList();
            return new ListCursor(columns, rows);
        }

        public Android.Net.Uri Insert(Android.Net.Uri uri, ContentValues values)
        {
            // Stores nothing and returns the given URI, where Android returns the URI of the new
            // row.
            return uri;
        }

        public Stream OpenInputStream(Android.Net.Uri uri)
        {
            // Opens the URI's path as a local file whatever its scheme, without asking a provider
            // as Android does for content URIs.
            return File.OpenRead(uri.Path);
        }
    }

    public abstract class Context : Java.Lang.Object
    {
        public const string ActivityService = "activity";
        public const string NotificationService = "notification";
        public const string ConnectivityService = "connectivity";

        public Resources Resources
        {
            get { return Device.Resources; }
        }

        public string PackageName
        {
            get { return Device.PackageName; }
        }

        public ApplicationInfo ApplicationInfo
        {
            get { return new ApplicationInfo { PackageName = Device.PackageName, LabelRes = Device.LabelRes }; }
        }

        public PackageManager PackageManager
        {
            get { return new PackageManager(); }
        }

        public ContentResolver ContentResolver
        {
            get { return new ContentResolver(); }
        }

        public Application Application
        {
            get { return Device.Application; }
        }

        public Context ApplicationContext
        {
            get { return Device.Application; }
        }

        /// <summary>The app's private files folder inside the device folder.</summary>
        public Java.IO.File FilesDir
        {
            get
            {
                var path = Path.Combine(Device.Dir, "files");
                Directory.CreateDirectory(path);
                return new Java.IO.File(path);
            }
        }

        public string GetString(int resId)
        {
            return Resources.GetString(resId);
        }

        public object GetSystemService(string name)
        {
            switch (name)
            {
                case ActivityService: return new ActivityManager();
                case NotificationService: return new NotificationManager();
                case ConnectivityService: return new Android.Net.ConnectivityManager();
                default: return null;
            }
        }

        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            return new SharedPreferences(name);
        }

        public void StartActivity(Type type)
        {
            StartActivity(new Intent(this, type));
        }

        public virtual void StartActivity(Intent intent)
        {
            Device.StartActivity(intent, null, -1);
        }

        public ComponentName StartService(Intent service)
        {
            Device.StartService(service);
            return new ComponentName(PackageName, service.Component.Name);
        }

        public bool StopService(Intent service)
        {
            return Device.StopService(service);
        }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80
    }

    public class ApplicationInfo : Java.Lang.Object
    {
        public int LabelRes { get; set; }

        public string PackageName { get; set; }
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; set; }
    }

    public class PackageManager : Java.Lang.Object
    {
        public const string FeatureCamera = "android.hardware.camera";

        public PackageInfo GetPackageInfo(string packageName, int flags)
        {
            // packageName and flags are ignored, so any package gets the app's own version, where
            // Android throws NameNotFoundException for an unknown package.
            return new PackageInfo { VersionName = Device.VersionName };
        }

        public bool HasSystemFeature(string name)
        {
            return name == FeatureCamera;
        }
    }
}

namespace Android.Content.Res
{
    /// <summary>
    /// The app's resources: ids and names from its Resource class, strings from
    /// Resources/values/Strings.xml, pictures from Resources/drawable.
    /// </summary>
    public class Resources : Java.Lang.Object
    {
        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }

        readonly Dictionary<int, string> _names;
        readonly Dictionary<string, int> _ids;
        readonly Dictionary<string, string> _strings;
        readonly string _folder;

        internal Resources(Dictionary<string, int> ids, Dictionary<string, string> strings, string folder)
        {
            _ids = ids;
            _names = ids.GroupBy(i => i.Value).ToDictionary(g => g.Key, g => g.First().Key);
            _strings = strings;
            _folder = folder;
        }

        /// <summary>"kind/name" of an id, such as "layout/Main"; null when unknown.</summary>
        internal string NameOf(int id)
        {
            return _names.TryGetValue(id, out var name) ? name : null;
        }

        internal int IdOf(string kind, string name)
        {
            return _ids.TryGetValue(kind + "/" + name, out var id) ? id : 0;
        }

        internal string Folder
        {
            get { return _folder; }
        }

        public int GetIdentifier(string name, string defType, string defPackage)
        {
            // defPackage is ignored, and name must be the bare entry name, while Android also
            // accepts a full "package:type/name" in name.
            return IdOf(defType, name);
        }

        public string GetString(int id)
        {
            var name = NameOf(id);
            if (name == null || !name.StartsWith("string/") || !_strings.TryGetValue(name.Substring(7), out var value))
            {
                throw new NotFoundException("String resource ID #0x" + id.ToString("x"));
            }
            return value;
        }

        public Android.Graphics.Drawables.Drawable GetDrawable(int id)
        {
            var name = NameOf(id);
            // Only a .png of that name in the drawable folder is found, while Android also loads
            // other image formats and density folders.
            if (name == null || !File.Exists(Path.Combine(_folder, "drawable", name.Substring(name.IndexOf('/') + 1) + ".png")))
            {
                throw new NotFoundException("Drawable resource ID #0x" + id.ToString("x"));
            }
            return new Android.Graphics.Drawables.Drawable(name.Substring(name.IndexOf('/') + 1));
        }
    }
}
