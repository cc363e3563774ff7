/*
 * Looks up a string resource by its name at run time: the key is resolved to an identifier in the
 * current activity's package, and that string is then read.
 */
using WelroNia.Core;
using Android.Content.Res;

namespace WelroNia.Client.Android
{
    public class LocalizationResourceProvider : ILocalizationResourceProvider
    {
        public string GetString(string key)
        {
            var context = ApplicationEngine.ActivityContext;

            var identifier = context.Resources.GetIdentifier(key, "string", context.PackageName);
            var value = context.Resources.GetString(identifier);

            return value;
        }
    }
}
