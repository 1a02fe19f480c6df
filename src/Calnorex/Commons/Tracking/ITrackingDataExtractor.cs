using System.Collections.Generic;

namespace Calnorex.Commons.Tracking
{
    /// <summary>
    /// The first three methods return TrackingData for install, session and referrer.
    /// GetReferrerTrackingData gives the referrer data as string pairs instead.
    /// </summary>
    public interface ITrackingDataExtractor
    {
        /// <summary>
        /// Gets the install tracking data.
        /// </summary>
        /// <returns>The install data.</returns>
        TrackingData GetInstallData();
        /// <summary>
        /// Gets the session tracking data.
        /// </summary>
        /// <returns>The session data.</returns>
        TrackingData GetSessionData();

        /// <summary>
        /// Gets the referrer tracking data.
        /// </summary>
        /// <returns>The referrer data.</returns>
        TrackingData GetReferrerData();

        /// <summary>
        /// Gets the referrer tracking data.
        /// </summary>
        /// <returns>The referrer tracking data.</returns>
        Dictionary<string, string> GetReferrerTrackingData();
    }
}
