/*
 * Forwards native-ad load requests to a static Java class through Unity's Android bridge. On other
 * platforms the constructor and Load return early, leaving the class handle null.
 */
using MoPub;

namespace MoPub.Android
{
    public class MoPubNativeAndroid : System.IDisposable, IMoPubNativeAdapter
    {
        private UnityEngine.AndroidJavaClass plugin;

        public MoPubNativeAndroid()
        {
            if (UnityEngine.Application.platform != UnityEngine.RuntimePlatform.Android)
            {
                return;
            }

            plugin = new UnityEngine.AndroidJavaClass("com.calnorex.commons.MoPubActivityProxy");
        }

        public void Load(string adUnitId)
        {
            if (UnityEngine.Application.platform != UnityEngine.RuntimePlatform.Android)
            {
                return;
            }

            // Calls the static Java method load with the ad unit id; nothing is returned here.
            plugin.CallStatic("load", adUnitId);
        }

        public void Dispose()
        {
            if (plugin != null)
            {
                plugin.Dispose();
                // Clearing the field makes a repeated Dispose call do nothing.
                plugin = null;
            }
        }
    }
}
