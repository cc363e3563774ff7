namespace WelroNia.Core.Android
{
    internal class AndroidInitializationVectorProvider : IInitializationVectorProvider
    {
        /// <summary>
        /// Every call returns the same fixed text, whatever the device.
        /// </summary>
        public string GetInitializationVector()
        {
            return "android_device_id";
        }
    }
}
