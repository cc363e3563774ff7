/*
 * Maps the app's relative paths onto three roots: the app's private files folder, a "storage"
 * subfolder of it for downloads, and the public camera, pictures and movies folders of external
 * storage. Paths resolve through GetFullPath, which uses the storage subfolder unless a root is
 * passed; FileExists and OpenFile pass the private root for settings files. The folder getters
 * create their folder on each read, so callers do not meet a missing folder. Listings become
 * FileSystemEntry and Photo models, and ExecuteFile hands a stored file to a viewer by MIME type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content;
using WelroNia.Core;
using WelroNia.WebDAV.Models;

namespace WelroNia.Client.Android.Utils
{
	/// <summary>
	/// The device's storage for the app: settings files in the app's private folder, local storage
	/// (downloads) in its "storage" folder, photos in the camera folder of the external storage.
	/// </summary>
	public class FileSystem : IFileSystem
	{
		private const string StorageFolderName = "storage";

		private static readonly string[] PhotoExtensions = { ".jpg", ".jpeg", ".png" };

		/// <summary>
		/// Extensions not listed here open as application/octet-stream in ExecuteFile.
		/// </summary>
		private static readonly Dictionary<string, string> MimeTypes = new Dictionary<string, string>
		{
			{ ".txt", "text/plain" }, { ".pdf", "application/pdf" }, { ".jpg", "image/jpeg" }, { ".jpeg", "image/jpeg" },
			{ ".png", "image/png" }, { ".gif", "image/gif" }, { ".mp4", "video/mp4" }, { ".mp3", "audio/mpeg" }
		};

		private readonly Context _context;

		public FileSystem(Context context)
		{
			_context = context;
		}

		private string FilesRoot
		{
			get { return _context.FilesDir.AbsolutePath; }
		}

		private string StorageRoot
		{
			get
			{
				var path = Path.Combine(FilesRoot, StorageFolderName);
				// CreateDirectory does nothing when the folder exists, so calling it on every
				// access is harmless.
				Directory.CreateDirectory(path);
				return path;
			}
		}

		private static string ExternalFolder(string name)
		{
			var path = global::Android.OS.Environment.GetExternalStoragePublicDirectory(name).AbsolutePath;
			Directory.CreateDirectory(path);
			return path;
		}

		/// <summary>
		/// Checks a name typed for a new folder or a rename; returns the message, or null when it
		/// is valid.
		/// </summary>
		public static string FileNameValidation(string name, Context context)
		{
			if (string.IsNullOrWhiteSpace(name))
			{
				return context.Resources.GetString(Resource.String.Error_EmptyString);
			}
			// Rejects names with the platform's invalid characters or the extra listed ones, and
			// names made only of dots, such as "." or "..", which Trim('.') reduces to empty.
			if (name.IndexOfAny(Path.GetInvalidFileNameChars().Concat("\\:*?\"<>|").ToArray()) >= 0 || name.Trim('.').Length == 0)
			{
				return context.Resources.GetString(Resource.String.Error_InvalidFileName);
			}
			return null;
		}

		public string GetFullPath(string relativePath, string root = null)
		{
			// Path.Combine returns the second part unchanged when it is absolute, so callers pass
			// paths without a leading slash; a null path gives the root itself.
			return Path.Combine(root ?? StorageRoot, relativePath ?? string.Empty);
		}

		public List<FileSystemEntry> GetLocalStorageFiles(string relativeFolderPath)
		{
			var folder = new DirectoryInfo(GetFullPath(relativeFolderPath));
			// Create does nothing for an existing folder, so a folder never visited lists as empty
			// instead of throwing.
			folder.Create();
			var folders = folder.GetDirectories().OrderBy(d => d.Name)
				.Select(d => new FileSystemEntry { Name = d.Name, IsFolder = true, CreationDate = d.LastWriteTime });
			var files = folder.GetFiles().OrderBy(f => f.Name)
				.Select(f => new FileSystemEntry { Name = f.Name, Size = f.Length, CreationDate = f.LastWriteTime });
			// Folders come before files, and each group is sorted by name.
			return folders.Concat(files).ToList();
		}

		public bool FileExists(string relativeFilePath)
		{
			// Settings files live in the private root, not under storage, so this method and
			// OpenFile pass FilesRoot.
			return File.Exists(GetFullPath(relativeFilePath, FilesRoot));
		}

		public Stream OpenFile(string relativePath, FileMode fileMode)
		{
			return File.Open(GetFullPath(relativePath, FilesRoot), fileMode);
		}

		public void RenameFile(string relativePath, string oldName, string newName)
		{
			File.Move(GetFullPath(Path.Combine(relativePath, oldName)), GetFullPath(Path.Combine(relativePath, newName)));
		}

		public void RemoveFile(string relativePath, string fileName)
		{
			File.Delete(GetFullPath(Path.Combine(relativePath, fileName)));
		}

		public void RenameFolder(string relativePath, string oldName, string newName)
		{
			Directory.Move(GetFullPath(Path.Combine(relativePath, oldName)), GetFullPath(Path.Combine(relativePath, newName)));
		}

		public void RemoveFolder(string relativePath, string folderName)
		{
			Directory.Delete(GetFullPath(Path.Combine(relativePath, folderName)), true);
		}

		/// <summary>
		/// Wipes the app's data: settings and local storage.
		/// </summary>
		public void Clear()
		{
			// Removes settings and storage together; the next StorageRoot access recreates the
			// storage folder.
			Directory.Delete(FilesRoot, true);
		}

		public Stream CreateTemporaryDownloadStream(string fileName)
		{
			return File.Create(GetFullPath(fileName));
		}

		public Stream CreateDownloadStream(string relativeFilePath)
		{
			var path = GetFullPath(relativeFilePath);
			// Creates missing parent folders so a download into a nested path can be written.
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			return File.Create(path);
		}

		public IList<Photo> GetPhotos()
		{
			var camera = Path.Combine(ExternalFolder(global::Android.OS.Environment.DirectoryDcim), "Camera");
			Directory.CreateDirectory(camera);
			// Reads only files directly in DCIM/Camera; Name holds the full path, which GetPhoto
			// opens and Photo equality compares.
			return new DirectoryInfo(camera).GetFiles()
				.Where(f => PhotoExtensions.Contains(f.Extension.ToLowerInvariant()))
				.OrderBy(f => f.Name)
				.Select(f => new Photo { Name = f.FullName, CreationTime = f.LastWriteTime })
				.ToList();
		}

		public Stream GetPhoto(Photo photo)
		{
			return File.Exists(photo.Name) ? File.OpenRead(photo.Name) : null;
		}

		public string GetNewVideoFilePath()
		{
			// Named by local time to the second, so two calls within the same second return the
			// same path.
			return Path.Combine(GetVideoFolderFullPath(), string.Format("VID_{0:yyyyMMdd_HHmmss}.mp4", DateTime.Now));
		}

		public string GetVideoFolderFullPath()
		{
			return ExternalFolder(global::Android.OS.Environment.DirectoryMovies);
		}

		public string GetNewPhotoFilePath()
		{
			var folder = ExternalFolder(global::Android.OS.Environment.DirectoryPictures);
			return Path.Combine(folder, string.Format("IMG_{0:yyyyMMdd_HHmmss}.jpg", DateTime.Now));
		}

		public Stream GetVideoFile(string relativeFilePath)
		{
			return File.OpenRead(GetFullPath(relativeFilePath));
		}

		/// <summary>
		/// Opens a file of local storage in the device's viewer for its type.
		/// </summary>
		public void ExecuteFile(string fileName, bool isPersistent)
		{
			var path = GetFullPath(fileName);
			string mimeType;
			if (!MimeTypes.TryGetValue(Path.GetExtension(path).ToLowerInvariant(), out mimeType))
			{
				mimeType = "application/octet-stream";
			}
			var intent = new Intent(Intent.ActionView);
			// The viewer receives a file URI of the full path and the MIME type chosen above.
			intent.SetDataAndType(global::Android.Net.Uri.FromFile(new Java.IO.File(path)), mimeType);
			_context.StartActivity(intent);
		}
	}
}
