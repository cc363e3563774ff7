using Android.App;
using Android.Provider;

namespace WelroNia.Core.Android
{
    internal class AndroidInitializationVectorProvider : IInitializationVectorProvider
    {
        /// <summary>
        /// Returns the device's Secure.ANDROID_ID, so the value differs from device to device.
        /// </summary>
        public string GetInitializationVector()
        {
            return Settings.Secure.GetString(Application.Context.ContentResolver, Settings.Secure.AndroidId);
        }
    }
}
