using System.IO;
using Android.Content;

namespace WelroNia.Client.Android.Utils
{
	public static class ContentUriHelper
	{
		/// <summary>
		/// Copies a chosen content that has no file path into local storage under tempFilePath,
		/// and returns it opened; fileName gets the content's own name.
		/// </summary>
		public static Stream GetInputStream(Context context, global::Android.Net.Uri uri, string tempFilePath, ref string fileName)
		{
			var path = BaseActivity.FileSystem.GetFullPath(tempFilePath);
			using (var input = context.ContentResolver.OpenInputStream(uri))
			using (var output = File.Create(path))
			{
				input.CopyTo(output);
			}
			fileName = uri.LastPathSegment;
			return File.OpenRead(path);
		}
	}
}
