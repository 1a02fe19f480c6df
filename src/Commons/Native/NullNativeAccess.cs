/*
 * Fallback used off Android: a version built from GameSettings, the TEST profile, and no package
 * name or device ids.
 */
using Commons.Models.Profiles;
using System;
using Commons.Models.Settings;

namespace Commons.Native {

    class NullNativeAccess : INativeAccess {

        public NullNativeAccess() {
        }

        public bool HasVersion {
            get { return true; }
        }

        public string Version {
            // The settings version with a "D" appended.
            get { return String.Format("{0}D", GameSettings.Version); }
        }

        public bool HasPackageName {
            get { return false; }
        }

        /// <summary>
        /// Throws NotSupportedException; HasPackageName is false, and both device ids have false
        /// Has flags and throw the same way.
        /// </summary>
        public string PackageName {
            get { throw new NotSupportedException(); }
        }

        public bool HasAdvertisingDeviceId {
            get { return false; ; }
        }

        public string AdvertisingDeviceId {
            get { throw new NotSupportedException(); }
        }

        public bool HasAlternativeDeviceId {
            get { return false; }
        }

        public string AlternativeDeviceId {
            get { throw new NotSupportedException(); }
        }

        public Profile CurrentProfile {
            get { return Profile.TEST; }
        }
    }
}
