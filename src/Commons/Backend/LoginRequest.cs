namespace Commons.Backend
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using Commons.Injector;
    using Commons.Models.Settings;
    using Commons.Models.Social;
    using Commons.Native;
    using Commons.Utils;
    using UnityEngine;

    /// <summary>
    /// A request to the background dispatcher to login to TELRILOR.
    /// </summary>
    public class LoginRequest
    {
        /// <summary>
        /// Initializes this object with the sepecified login credentials and login action
        /// (<c>null</c> if none).
        /// </summary>
        /// <param name="credentials">
        /// Credentials used to check a user.
        /// </param>
        /// <param name="loginAction">
        /// Login action to perform after login; <c>null</c> if none.
        /// </param>
        /// <param name="tracking">Additional tracking parameters.</param>
        public LoginRequest(Credentials credentials, ILoginAction loginAction, Dictionary<string, string> tracking)
        {
            Credentials = credentials;
            // The "nativeAccess" object must already be registered in the context, or this lookup
            // has nothing to give before any JSON is built.
            NativeAccess nativeAccess = Context.Instance.GetObject<NativeAccess>("nativeAccess");
            // Construct authentication JSON object
            AuthJSON = new JSONObject();
                // Only the social id and the token go into the auth block; no other Credentials
                // member is read here.
                AuthJSON.Add("socialId", credentials.SocialId);
                AuthJSON.Add("token", credentials.Token);
            // Construct device JSON object
            JSONObject osOject = new JSONObject();
                osOject.Add("name", SystemInfo.operatingSystem);
            DeviceJSON = new JSONObject();
                // The graphics API version is appended to the model name, so one phone reports a
                // different model string per graphics backend.
                DeviceJSON.Add("model", SystemInfo.deviceModel + " " + SystemInfo.graphicsDeviceVersion);
                DeviceJSON.Add("os", osOject);
                // Both id fields are added only when an advertising id exists; otherwise the
                // device block holds just model and os.
                if (nativeAccess.HasAdvertisingDeviceId)
                {
                    // The same advertising id fills "uniqueId" and "advertisingId".
                    DeviceJSON.Add("uniqueId", nativeAccess.AdvertisingDeviceId);
                    DeviceJSON.Add("advertisingId", nativeAccess.AdvertisingDeviceId);
                }
            // Construct tracking JSON object
            TrackingJSON = JSONHelper.GetJSON(tracking);
            // Construct data JSON object
            DataJSON = new JSONObject();
                // The version is widened to long before it is added, so the "v" field always goes
                // out as a long.
                DataJSON.Add("v", (long)GameSettings.Version);
            // Construct login action object, if any
            if (loginAction != null)
            {
                // The action's JSON is shared, not copied, so later changes to the action's
                // RequestJSON show up in this request too.
                LoginActionJSON = loginAction.RequestJSON;
            }
        }
        /// <summary>
        /// Credentials used to check a user.
        /// </summary>
        public Credentials Credentials { get; protected set; }
        /// <summary>
        /// Authentication JSON data, including user identifier
        /// in a social network and token received from the social network.
        /// See the details about the social network API, such as
        /// <see href="https://developers.facebook.com/docs/graph-api/reference/user/">
        /// Facebook Graph API: User
        /// </see> for the description of the parameters.
        /// </summary>
        public JSONObject AuthJSON { get; protected set; }
        /// <summary>
        /// Device JSON data.
        /// </summary>
        public JSONObject DeviceJSON { get; protected set; }
        /// <summary>
        /// Login action JSON data.
        /// </summary>
        public JSONObject LoginActionJSON { get; protected set; }
        /// <summary>
        /// Miscellaneous data JSON.
        /// </summary>
        public JSONObject DataJSON { get; protected set; }
        /// <summary>
        /// Tracking JSON data.
        /// Currently used to track the referal URL.
        /// </summary>
        public JSONObject TrackingJSON { get; protected set; }
        /// <summary>
        /// Returns a pretty string for debug purposes.
        /// </summary>
        /// <returns>
        /// A string describing this object.
        /// </returns>
        public override string ToString()
        {
            // Every JSON part except LoginActionJSON is always set by the constructor; the null
            // checks change output only for a subclass or a request with no login action.
            StringBuilder result = new StringBuilder();
            result.AppendFormat("auth:{0}", AuthJSON);
            if (DataJSON != null)
            {
                result.AppendFormat(", data:{0}", DataJSON);
            }
            if (DeviceJSON != null)
            {
                result.AppendFormat(", device:{0}", DeviceJSON);
            }
            if (LoginActionJSON != null)
            {
                result.AppendFormat(", login_action:{0}", LoginActionJSON);
            }
            if (TrackingJSON != null)
            {
                result.AppendFormat(", tracking:{0}", TrackingJSON);
            }
            return result.ToString();
        }
    }
}
