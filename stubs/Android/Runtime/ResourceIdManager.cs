// Stand-in for Mono.Android's Android.Runtime: asks the app's Resource class to hand its ids to
// the libraries' Resource classes, as the Xamarin runtime does once at start.
using System;

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        static bool _done;

        /// <summary>The app's Resource type, set by the device when it loads the app.</summary>
        public static Type AppResource { get; set; }

        public static void UpdateIdValues()
        {
            if (_done || AppResource == null) return;
            _done = true;
            AppResource.GetMethod("UpdateIdValues")?.Invoke(null, null);
        }
    }
}
