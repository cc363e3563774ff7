/*
 * Turns enum values and listing entries into text and pictures for the views by looking up app
 * resources by name at run time. EnumToStringConverter builds a string key from an enum's type and
 * value. The extension converters share a lookup that falls back to an "unknown" resource.
 * SizeToStringConverter formats byte counts. GetIdentifier returns 0 when no resource has the
 * name, and each lookup tests for that.
 */
using System.IO;
using Android.Content;
using Android.Graphics.Drawables;
using WelroNia.WebDAV.Models;

namespace WelroNia.Client.Android.Utils
{
	/// <summary>
	/// An enum value's text from the string "Enum_{Type}_{Value}"; its name where there is none.
	/// </summary>
	public class EnumToStringConverter
	{
		private readonly Context _context;

		public EnumToStringConverter(Context context)
		{
			_context = context;
		}

		public string Convert(object value)
		{
			// For example, SendEntryPeriod.Day gives the key "Enum_SendEntryPeriod_Day".
			var key = string.Format("Enum_{0}_{1}", value.GetType().Name, value);
			var id = _context.Resources.GetIdentifier(key, "string", _context.PackageName);
			return id == 0 ? value.ToString() : _context.Resources.GetString(id);
		}
	}

	/// <summary>
	/// Looks up the resource "{prefix}{extension}" of an entry, or "{prefix}unknown".
	/// </summary>
	public abstract class ExtensionConverter
	{
		protected readonly Context Context;

		protected ExtensionConverter(Context context)
		{
			Context = context;
		}

		protected int GetResourceId(string prefix, string kind, string name)
		{
			var id = Context.Resources.GetIdentifier(prefix + name, kind, Context.PackageName);
			// If the fallback resource is missing too, the result is 0.
			return id != 0 ? id : Context.Resources.GetIdentifier(prefix + "unknown", kind, Context.PackageName);
		}

		protected static string GetExtension(FileSystemEntry entry)
		{
			// "Report.PDF" gives "pdf"; a name without a dot gives an empty string, so the lookup
			// uses the bare prefix or else the unknown resource.
			return Path.GetExtension(entry.Name).TrimStart('.').ToLowerInvariant();
		}
	}

	public class FileIconConverter : ExtensionConverter
	{
		public FileIconConverter(Context context) : base(context)
		{
		}

		public Drawable Convert(FileSystemEntry entry)
		{
			// Folders are looked up by their sharing state instead of an extension.
			var name = entry.IsFolder ? (entry.IsShared ? "folder_shared" : "folder") : GetExtension(entry);
			return Context.Resources.GetDrawable(GetResourceId("FileTypes_", "drawable", name));
		}
	}

	public class FileTypeConverter : ExtensionConverter
	{
		public FileTypeConverter(Context context) : base(context)
		{
		}

		public string Convert(FileSystemEntry entry)
		{
			return Context.Resources.GetString(GetResourceId("mime_", "string", GetExtension(entry)));
		}
	}

	public class SizeToStringConverter
	{
		public SizeToStringConverter(Context context)
		{
		}

		public string Convert(FileSystemEntry entry)
		{
			if (entry.Size < 1024)
			{
				return string.Format("{0} B", entry.Size);
			}
			if (entry.Size < 1024 * 1024)
			{
				// Integer division rounds down, so 1536 bytes give "1 KB"; the MB case keeps one
				// decimal, so 1572864 bytes give "1.5 MB" with the current culture's separator.
				return string.Format("{0} KB", entry.Size / 1024);
			}
			return string.Format("{0:0.0} MB", entry.Size / (1024.0 * 1024));
		}
	}
}
