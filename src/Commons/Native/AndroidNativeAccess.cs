/*
 * Reads app and device values on Android by calling no-argument string methods on a Java helper
 * class, while NativeAccess adds caching and a local profile override on top. Every Has property
 * returns true, and each value read makes a fresh native call.
 */
using Commons.Models.Profiles;
using UnityEngine;
using System;

namespace Commons.Native {

    public class AndroidNativeAccess : INativeAccess {

        public AndroidNativeAccess() {
            // A nonzero JNI status is only logged; the object is still built and later calls go
            // ahead.
            int status = AndroidJNI.AttachCurrentThread();
            if (status != 0) {
                Debug.LogErrorFormat("AndroidNativeAccess, AndroidJNI attach error: {0}", status);
            }
        }

        public bool HasVersion {
            get { return true; }
        }

        public string Version {
            get { return CallNative("getVersion"); }
        }

        public bool HasPackageName {
            get { return true; }
        }

        public string PackageName {
            get { return CallNative("getPackageName"); }
        }

        public bool HasAdvertisingDeviceId {
            get { return true; }
        }

        public string AdvertisingDeviceId {
            get { return CallNative("getAdvertisingId"); }
        }
        public bool HasAlternativeDeviceId {
            get { return true; }
        }

        public string AlternativeDeviceId {
            get { return CallNative("getAndroidId"); }
        }

        public Profile CurrentProfile {
            get {
                try {
                    String profileName = CallNative("getCurrentProfile");
                    // Parsing ignores case, so "prod" and "PROD" both match; any failure in the
                    // native call or in the parse falls to the catch and yields PROD.
                    Profile profile = (Profile)Enum.Parse(typeof(Profile), profileName, true);
                    Debug.LogFormat("CurrentProfile is {0}", profile);
                    return profile;
                } catch (Exception e) {
                    Debug.LogErrorFormat("There was an error reading profile. Default to PROD. {0}", e.Message);
                    return Profile.PROD;
                }
            }
        }

        private String CallNative(string method) {
            // A new Java object is created per call and disposed by the using block, so nothing
            // native is held between reads.
            using (var player = new AndroidJavaObject("com.calnorex.commons.AndroidAccess")) {
                return player.Call<string>(method);
            }
        }
    }
}
