/*
 * Reads a referrer string from an Android Java helper and turns it into a dictionary of four
 * tracking values. The two public wrappers pick which static Java method to call. GetTrackingData
 * attaches the thread to JNI, calls that method and passes the string to ParseParameters, which
 * finds each key with ExtractValue. On other platforms, or if attaching fails, an empty string is
 * parsed, so the same keys come back with empty values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Commons.Utils
{
    public class TrackingReferrerDataExtractor
    {
        public const string UtmSourceParam = "utm_source";
        public const string UtmMediumParam = "utm_medium";
        public const string UtmCampaignParam = "utm_campaign";

        public const string ChannelParam = "c";
        public const string TagParam = "t";
        public const string ReferrerParam = "r";
        public const string PlatformParam = "p";


        public static Dictionary<string,    string> GetTrackingData(string name)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                // JNI reports success as 0; any other result skips the Java call and falls through
                // to the empty parse.
                int attachResult = AndroidJNI.AttachCurrentThread();
                
                if (attachResult == 0)
                {
                    using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    using (AndroidJavaClass cls_Calnorex = new AndroidJavaClass("com.calnorex.commons.ReferrerHelper"))
                    {
                        // The caller's name is used as the static Java method name.
                        String javaReferrerData = cls_Calnorex.CallStatic<String>(name);
                        
                        return ParseParameters(javaReferrerData);
                    }
                }
            }
            
            return ParseParameters(string.Empty);
        }
        
        public static Dictionary<string,    string> GetInstallTrackingData()
        {
            return GetTrackingData("getReferrer");
        }
        
        public static Dictionary<string,    string> GetSessionTrackingData()
        {
            return GetTrackingData("getActivityReferrer");
        }

        private static Dictionary<string, string> ParseParameters(String encodedData)
        {
            if (encodedData == null)
            {
                encodedData = string.Empty;
            }

            // Only one leading "referrer=" prefix is removed.
            if (encodedData.StartsWith("referrer="))
            {
                encodedData = encodedData.Substring("referrer=".Length);
            }

            // Wrapping in '&' lets the first and last pairs match the "&key=" search and end at an
            // '&'; "c=fb&t=x" becomes "&c=fb&t=x&".
            encodedData = "&" + encodedData + "&";

            Dictionary<string, string> parameters = new Dictionary<string, string>();

            // Tries get place holder param "c" first. If it fails, uses utm_source.
            string channel = ExtractValue(encodedData, ChannelParam);
            if (string.IsNullOrEmpty(channel))
            {
                channel = ExtractValue(encodedData, UtmSourceParam);
            }

            parameters.Add(ChannelParam, channel);

            // Tries get place holder param "t" first. If it fails, uses utm_campaign.
            string tag = ExtractValue(encodedData, TagParam);
            if (string.IsNullOrEmpty(tag))
            {
                tag = ExtractValue(encodedData, UtmCampaignParam);
            }

            parameters.Add(TagParam, tag);
            parameters.Add(ReferrerParam, ExtractValue(encodedData, ReferrerParam));
            // The platform entry comes from the running platform, never from the referrer string.
            parameters.Add(PlatformParam, Application.platform.ToString());

            return parameters;
        }

        private static string ExtractValue(string encodedData, string param)
        {
            if (encodedData != null)
            {
                int startPos = encodedData.IndexOf("&" + param + "=");
                if (startPos > -1)
                {
                    // Skips the '&', the key and the '='; for "&c=fb&" with key "c", startPos 0
                    // gives valueStart 3.
                    int valueStart = startPos + param.Length + 2;
                    int valueEnd = encodedData.IndexOf("&", valueStart);
                    // An empty value such as "&c=&" gives valueStart equal to valueEnd and yields
                    // an empty string.
                    if (valueStart < valueEnd)
                    {
                        return encodedData.Substring(valueStart, valueEnd - valueStart);
                    }
                }
            }
            return string.Empty;
        }
    }
}
