/*
 * Returns the referrer string, its ReferrerData, and string-to-string tracking data.
 */
using System.Collections.Generic;

using Commons.Models.Referrer;

namespace Commons.Services.Referrer
{
    public interface IReferrerService
    {
        string GetReferrer();

        ReferrerData GetReferrerData();

        Dictionary<string, string> GetReferrerTrackingData();
    }
}
