/*
 * Supplies the core's initialization vector by reading the device's Android ID secure setting
 * through the context's content resolver, fresh on each call.
 */
using Android.Content;
using Android.Provider;
using WelroNia.Core;

namespace WelroNia.Client.Android
{
    internal class AndroidInitializationVectorProvider : IInitializationVectorProvider
    {
        private readonly Context _context;

        public AndroidInitializationVectorProvider(Context context)
        {
            _context = context;
        }

        public string GetInitializationVector()
        {
            return Settings.Secure.GetString(_context.ContentResolver, Settings.Secure.AndroidId);
        }
    }
}
