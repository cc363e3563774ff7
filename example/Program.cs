// Starts the WelroNia client on the console device, as a phone's launcher would: the device loads
// the app and starts its MainLauncher activity. WELRONIA_DEVICE_DIR names the device's folder.
public static class Program
{
    public static void Main()
    {
        Android.Device.Run(typeof(WelroNia.Client.Android.ApplicationEngine).Assembly);
    }
}
