/*
 * Referrer source that reports no data: both reads return an empty string and Clear has no effect.
 */
using System;

namespace Commons.Services.Referrer
{
    class NullReferrerService : IReferrerNativeService
    {
        public string GetInstallReferrer()
        {
            return String.Empty;
        }

        public string GetReferrer()
        {
            return String.Empty;
        }

        public void Clear()
        {
            //do nothing
        }
    }
}
