// Stand-in for the small Android.* namespaces the app calls: OS, Text, Graphics, Net, Database,
// Provider, Util, and the platform's own Resource ids.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Android.Content;

namespace Android
{
    /// <summary>The platform's resources: two framework layouts, each a single TextView.</summary>
    public static class Resource
    {
        public static class Layout
        {
            public const int SimpleSpinnerItem = 17367048;
            public const int SimpleSpinnerDropDownItem = 17367049;
        }
    }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
    }

    public interface IBinder
    {
    }

    public static class Environment
    {
        public const string DirectoryDcim = "DCIM";
        public const string DirectoryMovies = "Movies";
        public const string DirectoryPictures = "Pictures";
        public const string MediaMounted = "mounted";
        public const string MediaMountedReadOnly = "mounted_ro";

        public static string ExternalStorageState
        {
            // Always reports mounted, where Android gives the storage's actual state, such as
            // mounted_ro.
            get { return MediaMounted; }
        }

        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
        {
            return new Java.IO.File(System.IO.Path.Combine(Device.Dir, type));
        }
    }
}

namespace Android.Util
{
    /// <summary>The app imports this namespace and calls nothing of it.</summary>
    public static class Log
    {
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        /// <summary>
        /// Only a name: unlike Android's Color, which holds ARGB channels, this struct has no
        /// component values, and its default has a null name.
        /// </summary>
        public string Name;

        public static readonly Color Red = new Color { Name = "red" };
        public static readonly Color Black = new Color { Name = "black" };
        public static readonly Color White = new Color { Name = "white" };
    }
}

namespace Android.Graphics.Drawables
{
    /// <summary>A picture from Resources/drawable; the device shows its name.</summary>
    public class Drawable : Java.Lang.Object
    {
        public Drawable(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}

namespace Android.Text
{
    public interface ISpanned
    {
    }

    public class TextChangedEventArgs : EventArgs
    {
    }

    public static class Html
    {
        class Spanned : ISpanned
        {
            public string Text;
            public override string ToString() { return Text; }
        }

        /// <summary>Drops the tags and decodes the entities; the device shows plain text.</summary>
        public static ISpanned FromHtml(string source)
        {
            return new Spanned { Text = System.Net.WebUtility.HtmlDecode(Regex.Replace(source, "<[^>]*>", "")) };
        }
    }
}

namespace Android.Text.Method
{
    public interface ITransformationMethod
    {
    }

    public class PasswordTransformationMethod : ITransformationMethod
    {
        public static readonly PasswordTransformationMethod Instance = new PasswordTransformationMethod();
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string _text;

        Uri(string text)
        {
            _text = text;
        }

        public static Uri Parse(string text)
        {
            return new Uri(text);
        }

        public static Uri FromFile(Java.IO.File file)
        {
            return new Uri("file://" + file.AbsolutePath);
        }

        public string Scheme
        {
            // A text without ':' makes IndexOf give -1 and Substring throw, where Android's Uri
            // returns null as the scheme of a relative reference.
            get { return _text.Substring(0, _text.IndexOf(':')); }
        }

        public string Path
        {
            get
            {
                var rest = _text.Substring(_text.IndexOf(':') + 1);
                return rest.StartsWith("//") ? rest.Substring(rest.IndexOf('/', 2)) : rest;
            }
        }

        public string LastPathSegment
        {
            // Throws when the path has no non-empty segment, where Android returns null.
            get { return Path.Split('/').Last(s => s.Length > 0); }
        }

        public override string ToString()
        {
            return _text;
        }
    }

    public enum ConnectivityType
    {
        Mobile = 0,
        Wifi = 1
    }

    public class NetworkInfo : Java.Lang.Object
    {
        public bool IsConnected { get; internal set; }

        public ConnectivityType Type { get; internal set; }
    }

    /// <summary>Reports the device's network, which the console switches.</summary>
    public class ConnectivityManager : Java.Lang.Object
    {
        public NetworkInfo ActiveNetworkInfo
        {
            get
            {
                if (Device.Network == "off") return null;
                return new NetworkInfo { IsConnected = true, Type = Device.Network == "wifi" ? ConnectivityType.Wifi : ConnectivityType.Mobile };
            }
        }
    }
}

namespace Android.Database
{
    public interface ICursor : IDisposable
    {
        int GetColumnIndex(string columnName);
        int GetColumnIndexOrThrow(string columnName);
        bool MoveToFirst();
        string GetString(int columnIndex);
        bool IsNull(int columnIndex);
    }

    /// <summary>Rows held in memory, each a row of column values.</summary>
    public class ListCursor : ICursor
    {
        readonly string[] _columns;
        readonly List<string[]> _rows;
        int _position = -1;

        public ListCursor(string[] columns, List<string[]> rows)
        {
            _columns = columns;
            _rows = rows;
        }

        public int GetColumnIndex(string columnName) { return Array.IndexOf(_columns, columnName); }

        public int GetColumnIndexOrThrow(string columnName)
        {
            var index = GetColumnIndex(columnName);
            if (index < 0) throw new ArgumentException("column " + columnName);
            return index;
        }

        public bool MoveToFirst()
        {
            _position = 0;
            return _rows.Count > 0;
        }

        public string GetString(int columnIndex) { return _rows[_position][columnIndex]; }

        public bool IsNull(int columnIndex) { return GetString(columnIndex) == null; }

        public void Dispose() { }
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";

            public static string GetString(ContentResolver resolver, string name)
            {
                // Only android_id is known here; every other setting gives null, where Android
                // returns the stored value.
                return name == AndroidId ? Device.AndroidId : null;
            }
        }
    }

    public static class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ActionVideoCapture = "android.media.action.VIDEO_CAPTURE";
        public const string ExtraOutput = "output";
        public const string ExtraVideoQuality = "android.intent.extra.videoQuality";

        public static class Images
        {
            public static class Media
            {
                public static readonly Android.Net.Uri ExternalContentUri = Android.Net.Uri.Parse("content://media/external/images/media");
            }
        }

        public static class Video
        {
            public static class Media
            {
                public static class InterfaceConsts
                {
                    public const string Title = "title";
                    public const string MimeType = "mime_type";
                    public const string Data = "_data";
                }
            }
        }
    }

    public static class ContactsContract
    {
        public static class Contacts
        {
            public static class InterfaceConsts
            {
                public const string Id = "_id";
                public const string DisplayName = "display_name";
            }
        }

        public static class CommonDataKinds
        {
            public static class Email
            {
                public static readonly Android.Net.Uri ContentUri = Android.Net.Uri.Parse("content://com.android.contacts/data/emails");

                public static class InterfaceConsts
                {
                    public const string Data = "data1";
                }
            }
        }
    }
}
