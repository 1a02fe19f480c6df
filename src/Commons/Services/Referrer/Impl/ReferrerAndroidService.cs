/*
 * Reads Android referrer strings by calling static methods on a Java helper class through JNI, and
 * can ask that helper to clear them. Each method returns null, or does nothing, on any platform
 * other than Android, so callers get no result there instead of a Java call.
 */
using Commons.Services.Referrer;
using UnityEngine;

namespace Commons.Services.Referrer.Impl
{
    public class ReferrerAndroidService : IReferrerNativeService
    {
        public ReferrerAndroidService()
        {
            //enable jni to support AndroidJavaProxies
            var ret = AndroidJNI.AttachCurrentThread();
            // A nonzero result is only logged, and construction still succeeds.
            if (ret != 0)
            {
                Debug.LogErrorFormat("ReferrerAndroidService, AndroidJNI attach error: {0}", ret);
            }
        }

        public string GetInstallReferrer()
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                return null;
            }

            // A new class handle is made on each call, and the using block disposes it, releasing
            // its JNI reference.
            using (var clazz = new AndroidJavaClass("com.calnorex.commons.ReferrerHelper"))
            {
                return clazz.CallStatic<string>("getReferrer");
            }
        }

        public string GetReferrer()
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                return null;
            }

            using (var clazz = new AndroidJavaClass("com.calnorex.commons.ReferrerHelper"))
            {
                return clazz.CallStatic<string>("getActivityReferrer");
            }
        }

        public void Clear()
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                return;
            }

            using (var clazz = new AndroidJavaClass("com.calnorex.commons.ReferrerHelper"))
            {
                clazz.CallStatic("clear");
            }
        }
    }
}
