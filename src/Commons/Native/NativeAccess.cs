/*
 * Chooses the Android or null client once, at construction, and forwards every property to it. Has
 * flags pass straight through uncached; string values are kept in fields, and the profile prefers
 * a local setting over the client.
 */
using System;
using Calnorex.Commons.Settings;
using Commons.Models.Profiles;

namespace Commons.Native {
    /// <summary>
    /// Wraps AndroidNativeAccess on Android, NullNativeAccess elsewhere, and caches each value
    /// after its first successful read.
    /// </summary>
    public class NativeAccess : INativeAccess {
        INativeAccess client;
        string version;
        string packageName;
        string advertisingDeviceId;
        string alternativeDeviceId;
        Profile? currentProfile;

        public NativeAccess() {
            // The platform is checked only here, so the client chosen at construction is used for
            // the life of this object.
            client = UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android ? (INativeAccess) new AndroidNativeAccess() : new NullNativeAccess();
        }

        public bool HasVersion {
            get { return client.HasVersion; }
        }

        public string Version {
            get {
                // Null or empty counts as not cached, so an empty result is fetched again on the
                // next read.
                if (String.IsNullOrEmpty(version)) {
                    version = client.Version;
                }
                return version;
            }
        }
        public bool HasPackageName {
            get { return client.HasPackageName; }
        }

        public string PackageName {
            get {
                // On NullNativeAccess this read throws NotSupportedException and leaves the field
                // empty, and HasPackageName is false there, so callers should check it first; both
                // device ids behave the same way.
                if (String.IsNullOrEmpty(packageName)) {
                    packageName = client.PackageName;
                }
                return packageName;
            }
        }

        public bool HasAdvertisingDeviceId {
            get { return client.HasAdvertisingDeviceId; }
        }


        public string AdvertisingDeviceId {
            get {
                if (String.IsNullOrEmpty(advertisingDeviceId)) {
                    advertisingDeviceId = client.AdvertisingDeviceId;
                }
                return advertisingDeviceId;
            }
        }

        public bool HasAlternativeDeviceId {
            get { return client.HasAlternativeDeviceId; }
        }

        public string AlternativeDeviceId {
            get {
                if (String.IsNullOrEmpty(alternativeDeviceId)) {
                    alternativeDeviceId = client.AlternativeDeviceId;
                }
                return alternativeDeviceId;
            }
        }

        public Profile CurrentProfile {
            get {
                if (!currentProfile.HasValue) {
                    // The local "game.profile" value wins when present; the client is asked only
                    // when it is null.
                    Profile? localProfile = LocalProperties.GetEnum<Profile>("game.profile", true);
                    currentProfile = localProfile == null ? client.CurrentProfile : localProfile.Value;
                }
                // Once set, the profile stays fixed for this instance, even if the local setting
                // changes later.
                return currentProfile.Value;
            }
        }
    }
}
