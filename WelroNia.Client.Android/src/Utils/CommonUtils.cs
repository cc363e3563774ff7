/*
 * Answers yes-or-no questions about the device for the screens: whether a network connection is up
 * or is Wi-Fi, whether a camera exists, whether external storage is mounted or writable, and
 * whether a mail address passes the core validator. Both network checks read the active network
 * from the connectivity service through one helper, and the storage checks compare the external
 * storage state string.
 */
using Android.Content;
using Android.Content.PM;
using Android.Net;
using WelroNia.Core.Validation;

namespace WelroNia.Client.Android.Utils
{
	/// <summary>
	/// Checks of the device's state: network, camera, external storage; and the mail format.
	/// </summary>
	public static class CommonUtils
	{
		private static NetworkInfo GetActiveNetwork(Context context)
		{
			var manager = (ConnectivityManager)context.GetSystemService(Context.ConnectivityService);
			return manager.ActiveNetworkInfo;
		}

		public static bool IsNetworkActive(Context context)
		{
			var network = GetActiveNetwork(context);
			return network != null && network.IsConnected;
		}

		public static bool IsWifiAvailable(Context context)
		{
			var network = GetActiveNetwork(context);
			// Tests the network type only; unlike IsNetworkActive, it does not require
			// IsConnected.
			return network != null && network.Type == ConnectivityType.Wifi;
		}

		public static bool IsCameraAvailable(Context context)
		{
			return context.PackageManager.HasSystemFeature(PackageManager.FeatureCamera);
		}

		public static bool IsExternalStorageAvailable()
		{
			var state = global::Android.OS.Environment.ExternalStorageState;
			// Storage mounted read-only counts as available here, while IsExternalStorageWriteable
			// accepts only MediaMounted.
			return state == global::Android.OS.Environment.MediaMounted || state == global::Android.OS.Environment.MediaMountedReadOnly;
		}

		public static bool IsExternalStorageWriteable()
		{
			return global::Android.OS.Environment.ExternalStorageState == global::Android.OS.Environment.MediaMounted;
		}

		public static bool IsValidEmail(string email)
		{
			return EmailValidator.IsValidEmail(email);
		}
	}
}
