/*
 * Picks a referrer string from the native source, preferring the activity referrer and falling
 * back to the install referrer, then parses it as a query string into campaign fields.
 * GetReferrerData builds a ReferrerData from those fields, and GetReferrerTrackingData turns it
 * into a dictionary tagged with the running platform.
 */
using System.Collections.Generic;
using Commons.Services.Referrer.Impl;
using Commons.Models.Referrer;
using UnityEngine;

namespace Commons.Services.Referrer
{
    public class ReferrerService : IReferrerService
    {
        public const string UtmSourceParam = "utm_source";
        public const string UtmMediumParam = "utm_medium";
        public const string UtmCampaignParam = "utm_campaign";
        public const string UtmContentParam = "utm_content";
        public const string ChannelParam = "c";
        public const string TagParam = "t";
        public const string ReferrerParam = "r";
        public const string PlatformParam = "p";

        /// <summary>
        /// Chosen once in the constructor and never replaced.
        /// </summary>
        private IReferrerNativeService inner;

        public ReferrerService()
        {
            // Off Android the Java helper does not exist: the null service answers empty.
            inner = Application.platform == RuntimePlatform.Android ? (IReferrerNativeService) new ReferrerAndroidService() : new NullReferrerService();
        }

        public string GetReferrer()
        {
            var referrer = inner.GetReferrer();
            if (string.IsNullOrEmpty(referrer))
            {
                referrer = inner.GetInstallReferrer();
            }

            return referrer;
        }

        public ReferrerData GetReferrerData()
        {
            // isInstall is true only when the activity referrer is empty and the install referrer
            // is used instead. If both are empty, the shared EMPTY value is returned without
            // parsing.
            var referrer = inner.GetReferrer();
            var isInstall = false;

            if (string.IsNullOrEmpty(referrer))
            {
                referrer = inner.GetInstallReferrer();
                isInstall = true;
            }

            if (string.IsNullOrEmpty(referrer))
            {
                return ReferrerData.EMPTY;
            }

            var query = HTTPUtils.ParseQueryString(referrer);

            // Short keys are checked before UTM ones, so c=mail&utm_source=ads gives the source
            // mail. A missing key gives an empty string.
            var source = GetAnyOf(query, ChannelParam, UtmSourceParam);
            var tag = GetAnyOf(query, TagParam, UtmCampaignParam);
            var medium = GetAnyOf(query, UtmMediumParam);
            var content = GetAnyOf(query, UtmContentParam);
            var extra = GetAnyOf(query, ReferrerParam);

            return new ReferrerData(isInstall, source, tag, medium, content, extra);
        }

        public Dictionary<string, string> GetReferrerTrackingData()
        {
            var data = GetReferrerData().ToDictionary();
            // Overwrites any p entry with the platform enum name, such as Android.
            data[PlatformParam] = Application.platform.ToString();
            return data;
        }

        private string GetAnyOf(IDictionary<string, string> query, params string[] fields)
        {
            foreach (var field in fields)
            {
                if (query.ContainsKey(field))
                {
                    return query[field];
                }
            }

            return string.Empty;
        }
    }
}
