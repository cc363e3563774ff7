/*
 * Supplies the initialization vector string; on Android this is the device's ANDROID_ID.
 */
namespace WelroNia.Core
{
    public interface IInitializationVectorProvider
    {
        string GetInitializationVector();
    }
}
