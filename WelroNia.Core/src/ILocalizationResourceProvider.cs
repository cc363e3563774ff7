/*
 * Returns a localized string for a key, keeping the platform's resources hidden.
 */
namespace WelroNia.Core
{
    public interface ILocalizationResourceProvider
    {
        string GetString(string key);
    }
}
