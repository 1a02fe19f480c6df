/*
 * Read-only view of device and app data. Each optional string (version, package name, advertising
 * and alternative device ids) is paired with a Has flag, and the current Profile is exposed
 * alongside them.
 */
using Commons.Models.Profiles;

namespace Commons.Native
{
    public interface INativeAccess
    {
        bool HasVersion { get; }

        string Version { get; }

        bool HasPackageName { get; }

        string PackageName { get; }

        bool HasAdvertisingDeviceId { get; }

        string AdvertisingDeviceId { get; }

        bool HasAlternativeDeviceId { get; }

        string AlternativeDeviceId { get; }

        Profile CurrentProfile { get; }
    }
}
