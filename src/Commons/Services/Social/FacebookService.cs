/*
 * Implements the shared social-service interface for Facebook by sending Graph API requests and
 * dialogs through an injected adapter and turning the replies into Credentials and SocialUser
 * objects. Authentication runs as a coroutine on the injected runner: it logs in when needed, then
 * fetches the user's own profile and fills the AsyncResult it handed back at once. Friend and user
 * lookups return an AsyncResultWrapper that applies a mapping method to the raw reply. The mappers
 * share TryGetResultMap and throw with an ExtractError message when a reply carries an "error"
 * key. The adapter, runner and switch service are set through properties and must be assigned
 * before the methods that use them run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using P31;
using P31.Json;
using P31.Http;

using Commons;
using Commons.Models;
using Commons.Models.Social;
using Commons.Models.Users;
using Commons.Services.Social;
using Commons.Services.Switches;
using Commons.Services.Social.FacebookAdapters;
using Commons.Services.Unity;
using Commons.Utils;

namespace Commons.Services.Social {
    public class FacebookService : ISocialService {
        /// <summary>
        /// When this switch is on, GetInvitableFriends asks for /me/friends instead of
        /// /me/invitable_friends.
        /// </summary>
        private const string SWITCH_FRIENDS_FALLBACK = "social.facebook.friendsfallback";
        /// <summary>
        /// Field list sent with each friend and user lookup, but not with the profile fetch in
        /// DoAuthenticate; MapSocialUser reads id, name, picture and the optional installed flag
        /// from these fields.
        /// </summary>
        private const string Fields = "first_name,last_name,name,id,installed,picture";
        private const int ExpirationTime = 2000;

        #region dependencies

        /// <summary>
        /// Every Graph request, dialog, login and session check goes through this adapter.
        /// </summary>
        public IFacebookAdapter FBAdapter  { protected get; set; }
        public ICoroutineRunner CoroutineRunner  { protected get; set; }
        public ISwitchService SwitchService  { protected get; set; }

        #endregion

        #region ISocialService
            
        public bool SupportAppRequest {
            get { return true; }
        }

        public bool HasFriends {
            get { return true; }
        }
      
        public bool HasSocial {
            get { return true; }
        }
      
        public bool HasAnonymousSocial {
            get { return false; }
        }

        public bool HasAchievements {
            get { return false; }
        }

        public SocialNetwork SocialNetwork {
            get { return SocialNetwork.Facebook; }
        }
      
        public bool Enabled {
            get { return true; }
        }

        /// <summary>
        /// Subscribes the adapter to the SDK's events; the context calls this once.
        /// </summary>
        public void Init() {
            FBAdapter.Init();
        }
      
        /// <summary>
        /// Returns a pending result right away; DoAuthenticate fills it or sets its error on a
        /// later frame, so callers must wait until HasPendingResult clears.
        /// </summary>
        public AsyncResult<Credentials> Authenticate(bool forceDialog) {
            Debug.LogFormat("FacebookService.Authenticate(forceDialog: {0})", forceDialog);
            AsyncResult<Credentials> result = new AsyncResult<Credentials>();
            CoroutineRunner.Execute(DoAuthenticate(result, forceDialog));
            return result;
        }

        /// <summary>
        /// Nothing is refreshed here; the same credentials are passed back unchanged inside a new
        /// result.
        /// </summary>
        public AsyncResult<Credentials> RefreshToken(Credentials credentials) {
            return new AsyncResult<Credentials>(credentials);
        }

        public bool IsLoggedIn() {
            return FBAdapter.IsSessionValid();
        }

        public void Logout() {
            Debug.Log("FacebookService.Logout()");
            // The adapter's Logout is only requested while the session is valid, so a second call
            // does nothing.
            if (FBAdapter.IsSessionValid()) {
                FBAdapter.Logout();
            }
        }

        public AsyncResult<IList<SocialUser>> GetFriends(Credentials credentials, int timeout = 0) {
            return DoGetFriends("/me/friends", timeout);
        }

        public AsyncResult<IList<SocialUser>> GetInvitableFriends(Credentials credentials, int timeout = 0) {
            if (SwitchService.IsEnabled(SWITCH_FRIENDS_FALLBACK)) {
                return GetFriends(credentials, timeout);
            }
            return DoGetFriends("/me/invitable_friends", timeout);
        }

        /// <summary>
        /// Asks the Graph root for several users in one request by joining the ids with commas, so
        /// ["1","2"] becomes ids=1,2. The reply is keyed by id, and MapUsers flattens it into a
        /// list.
        /// </summary>
        public AsyncResult<IList<SocialUser>> GetSocial(IList<string> socialIds, int timeout = 0) {
            var args = new Dictionary<string, object> {
                { "ids", string.Join(",", socialIds.ToArray()) },
                { "fields", Fields }
            };
            AsyncResult<object> resp = FBAdapter.GraphRequest("/", HTTPUtils.GET, args);
            return new AsyncResultWrapper<object, IList<SocialUser>>(resp, MapUsers);
        }

        public AsyncResult<SocialUser> GetSocial(string socialId, int timeout = 0) {
            var args = new Dictionary<string, object> {
                { "fields", Fields }
            };
            AsyncResult<object> resp = FBAdapter.GraphRequest("/" + socialId, HTTPUtils.GET, args);
            return new AsyncResultWrapper<object, SocialUser>(resp, MapSocialUser);
        }

        /// <summary>
        /// Chains two wrappers: the single-user lookup, then MapPicture, so a silhouette picture
        /// yields null rather than a URL.
        /// </summary>
        public AsyncResult<string> GetPictureOf(string socialId) {
            AsyncResult<SocialUser> resp = GetSocial(socialId);
            return new AsyncResultWrapper<SocialUser, string>(resp, MapPicture);
        }

        public void AppRequest(string message, string[] to = null, string filters = "", string[] excludeIds = null,
            int? maxRecipients = null, string data = "", string title = "", string actionType = null,
            string objectId = null, Action<object, string> completionHandler = null)
        {

            // The message is never sent empty: null or "" becomes "-".
            var parameters = new Dictionary<string, string> {
                { "message", (!string.IsNullOrEmpty(message) ? message : "-") }
            };

            // Each optional argument is added only when present, so the dialog gets only the keys
            // that were set. Arrays are joined with commas, so to = {"a","b"} gives to=a,b.
            if (to != null) {
                parameters.Add("to", string.Join(",", to));
            }
            if (!string.IsNullOrEmpty(filters)) {
                parameters.Add("filters", filters);
            }
            // Unlike to, an empty excludeIds array is left out entirely.
            if (excludeIds != null && excludeIds.Length > 0) {
                parameters.Add("exclude_ids", string.Join(",", excludeIds));
            }
            if (maxRecipients.HasValue) { 
                parameters.Add("max_recipients", maxRecipients.Value.ToString());
            }
            if (!string.IsNullOrEmpty(data)) {
                parameters.Add("data", data);
            }
            if (!string.IsNullOrEmpty(title)) {
                parameters.Add("title", title);
            }
            if (!string.IsNullOrEmpty(actionType)) {
                parameters.Add("action_type", actionType);
            }
            if (!string.IsNullOrEmpty(objectId)) {
                parameters.Add("object_id", objectId);
            }
            // The completion handler goes straight to the adapter's dialog call and is not wrapped
            // here.
            FBAdapter.ShowDialog("apprequests", parameters, completionHandler);
        }

        public void ShowAchievementsUI() {
            // nothing to do here
        }

        /// <summary>
        /// Facebook has no achievements (HasAchievements is false), so nothing is unlocked.
        /// </summary>
        public bool Achieve(Credentials credentials, string achievementId, bool silent) {
            return false;
        }

        public AsyncResult<IList<UnityEngine.SocialPlatforms.IAchievement>> GetAchievements(Credentials credentials) {
            return AsyncResultHelper.CreateError<IList<UnityEngine.SocialPlatforms.IAchievement>>("not implemented");
        }

        #endregion

        #region Request DATA

        /// <summary>
        /// The steps must stay in this order. Login runs only when it is forced or there is no
        /// valid session. The "me" fetch comes next, because the profile supplies the id and name
        /// that go into Credentials beside the adapter's access token. Each wait yields one frame
        /// per check while the inner result is pending. Each branch ends with exactly one FillData
        /// or SetError on result, and an error copies the inner error and stops the coroutine.
        /// </summary>
        private IEnumerator DoAuthenticate(AsyncResult<Credentials> result, bool forceDialog) {
            if (forceDialog || !FBAdapter.IsSessionValid()) {
                Debug.LogFormat("Login again with forceDialog: {0}", forceDialog);
                AsyncResult<string> login = FBAdapter.Login(forceDialog);
                while (login.HasPendingResult) {
                    yield return null;
                }

                Debug.LogFormat("Login complete. Error: {0}", login.HasError);
                if (login.HasError) {
                    result.SetError(login.Error);
                    yield break;
                }
            } else {
                Debug.Log("Already logged-in.");
            }
            Debug.LogFormat("Login completed. Going to fetch my info");
            AsyncResult<System.Object> myInfo = FBAdapter.GraphRequest("me", HTTPUtils.GET, null);
            while (myInfo.HasPendingResult) {
                yield return null;
            }
            
            Debug.LogFormat("Fetch complete. Error: {0}", myInfo.HasError);
            if (myInfo.HasError) {
                result.SetError(myInfo.Error);
                yield break;
            }
            
            IDictionary profile = null;
            // A reply that maps to a dictionary but holds an "error" key counts as a failure.
            // ExtractError then reports that error's message, or "invalid response" when the reply
            // could not be mapped and profile is still null.
            if (TryGetResultMap(myInfo.Data, out profile) && !profile.Contains("error")) {
                Credentials credentials = ExtractCredentials(FBAdapter.AccessToken, profile);
                Debug.LogFormat("Fetch looks good. Extracted: {0}", credentials);
                result.FillData(credentials);
            } else {
                string errorMessage = ExtractError(null, profile);
                Debug.LogErrorFormat("Fetch error: {0}", errorMessage);
                result.SetError(errorMessage);
            }
        }

        /// <summary>
        /// The email is optional and defaults to empty. Gender and birthday fall back to Other and
        /// null when they are missing or not recognised.
        /// </summary>
        protected Credentials ExtractCredentials(string token, IDictionary profile) {
            string id = (string)profile["id"];
            string name = (string)profile["name"];
            string email = profile.Contains("email") ? (string)profile["email"] : string.Empty;
            string strGender = (string)profile["gender"];
            SocialNetworking.Gender gender = SocialNetworking.Gender.Other;

            // Only "male" and "female" map to a gender; any other value keeps Other.
            if (strGender != null) {                            
                //information about what data graph request returns:
                //https://developers.facebook.com/docs/graph-api/reference/user/
                Dictionary<string, int> genderMap = new Dictionary<string, int>(2) {
                    { "male", 0 }, { "female", 1 }
                };
                int mapValue;
                if (genderMap.TryGetValue(strGender, out mapValue)) {
                    switch(mapValue) {
                        case 0:
                            gender = SocialNetworking.Gender.Male;
                            break;
                        case 1:
                            gender = SocialNetworking.Gender.Female;
                            break;
                    }
                }
            }

            DateTime? birthday = null;
            if (profile.Contains("birthday")) {
                string sbday = (string)profile["birthday"];
                DateTime bday;
                // The birthday must match MM/dd/yyyy exactly under the invariant culture. Any
                // other form, such as a value without a year, leaves birthday null.
                if (DateTime.TryParseExact(sbday, "MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out bday)) {
                    birthday = bday;
                }
            }

            return new Credentials(SocialNetwork, id, token, name, email, gender, birthday);
        }
      
        /// <summary>
        /// A non-empty request error wins first. A null reply gives "invalid response", and
        /// otherwise the "message" of the "error" object is wrapped in the bracketed text. Anything
        /// else, including an error object with no message, gives "unknown". Every caller in this
        /// class passes null as reqError.
        /// </summary>
        private string ExtractError(string reqError, IDictionary result) {
            if (!string.IsNullOrEmpty(reqError)) {
                return reqError;
            } else if (result == null) {
                return "invalid response";
            } else if (result.Contains("error")) {
                Dictionary<string, object> errResult = result["error"] as Dictionary<string, object>;
                object errMsg = null;
                if (errResult.TryGetValue("message", out errMsg)) {
                    return "[ERROR IN RESULT FB DATA: '" + (string)errMsg + "']";
                }
            }
            return "unknown";
        }
      
        /// <summary>
        /// Shared by GetFriends and GetInvitableFriends. The reply is a {"data":[...]} page that
        /// MapFriends maps; only that first page is read and any "paging" part is ignored.
        /// </summary>
        private AsyncResult<IList<SocialUser>> DoGetFriends(string graphRequestPath, int timeout = 0) {
            var args = new Dictionary<string, object> {
                { "fields", Fields }
            };
            AsyncResult<object> resp = FBAdapter.GraphRequest(graphRequestPath, HTTPUtils.GET, args);
            return new AsyncResultWrapper<object, IList<SocialUser>>(resp, MapFriends);
        }
      
        /// <summary>
        /// Throws when the reply holds an "error" key. It returns null when the reply cannot be
        /// mapped or has neither an "error" nor a "data" key.
        /// </summary>
        private IList<SocialUser> MapFriends(object obj) {
            // result: {"data":[{"name":"...","id":"..."},...,"paging":{...}}
            IDictionary result;
            if (TryGetResultMap(obj, out result)) {
                if (result.Contains("error")) {
                    throw new System.Exception(ExtractError(null, result));
                } else if (result.Contains("data")) {
                    return MapSocialUsers(result["data"] as IList<object>);
                }
            }
            return null;
        }
      
        /// <summary>
        /// Each value of the top-level map is one user object, because the ids lookup keys the
        /// reply by id. The keys themselves are not used, and a value that cannot be mapped adds a
        /// null entry.
        /// </summary>
        private IList<SocialUser> MapUsers(object obj) {
            // result: {"id1":{"id":"...","first_name":"...","gender":...,"picture":"..."},"name":"...","id":"id2":{...}}
            IDictionary result;
            if (!TryGetResultMap(obj, out result)) {
                return null;
            }
            if (result.Contains("error")) {
                throw new System.Exception(ExtractError(null, result));
            }
            var list = new List<SocialUser>();
            foreach (var value in result.Values) {
                var user = MapSocialUser(value);
                list.Add(user);
            }
            return list;
        }
      
        /// <summary>
        /// An IDictionary is used as it is. Other input that TryGetJSONObject accepts, such as a
        /// JSON string or a JSONObject, is converted through JSONHelper.Map. Null and any other
        /// type log an error and return false with result set to null.
        /// </summary>
        private bool TryGetResultMap(object data, out IDictionary result) {
            if (data == null) {
                Debug.LogError("TryGetResultMap received null data");
                result = null;
                return false;
            }

            if (data is IDictionary) {
                result = data as IDictionary;
                return true;
            }

            JSONObject jresult;
            if (TryGetJSONObject(data, out jresult)) {
                result = JSONHelper.Map(jresult);
                return true;
            }
            Debug.LogErrorFormat("TryGetResultMap: unexpected object type {0}", data.GetType().Name);
            result = null;
            return false;
        }

        /// <summary>
        /// A string is parsed, a JSONObject passes through, and an IDictionary is turned into a
        /// JSONObject. Null or any other type gives false.
        /// </summary>
        private bool TryGetJSONObject(object data, out JSONObject result) {
            if (data == null) {
                Debug.LogError("TryGetJSONObject received null data");
                result = null;
                return false;
            }
            if (data is string) {
                result = JSONObject.Parse(data as string);
                return true;
            }
            if (data is JSONObject) {
                result = data as JSONObject;
                return true;
            }
            if (data is IDictionary) {
                result = JSONHelper.GetJSON(data as IDictionary);
                return true;
            }
            result = null;
            return false;
        }

        /// <summary>
        /// Returns null when the user's picture is flagged as a silhouette, so callers get a URL
        /// only for a real picture.
        /// </summary>
        private string MapPicture(SocialUser user) {
            return user.IsSilhouette ? null : user.PictureUrl;
        }
      
        /// <summary>
        /// The list is presized to the input count and keeps the input order.
        /// </summary>
        protected List<SocialUser> MapSocialUsers(IList<object> jfriends) {
            var friends = new List<SocialUser>(jfriends.Count);
            foreach (var user in jfriends) {
                friends.Add(MapSocialUser(user));
            }
            return friends;
        }
      
        /// <summary>
        /// Expects the fields requested by Fields. The id and name come out through ToString, and
        /// installed is false when the key is absent. The url and is_silhouette are read from
        /// picture.data. Convert.ToBoolean accepts either a bool or a "true"/"false" string for
        /// both flags.
        /// </summary>
        protected SocialUser MapSocialUser(object obj) {
            // APIv2.8: {"id":"...","name":"...","picture":{"data":{"height":...,"is_silhouette":false,"url":"...","width":...}}}
            IDictionary jfriend;
            if (!TryGetResultMap(obj, out jfriend)) {
                return null;
            }
            if (jfriend.Contains("error")) {
                throw new System.Exception(ExtractError(null, jfriend));
            }
            string id = jfriend["id"].ToString();
            string name = jfriend["name"].ToString();
            bool installed = false;
            if (jfriend.Contains("installed")) {
                installed = Convert.ToBoolean(jfriend["installed"]);
            }
            Dictionary<string, object> picture = jfriend["picture"] as Dictionary<string, object>;
            Dictionary<string, object> pictureData = picture["data"] as Dictionary<string, object>;
            string pictureUrl = pictureData["url"].ToString();
            bool isSilhouette = Convert.ToBoolean(pictureData["is_silhouette"]);
            return new SocialUser(SocialNetwork, id, name, pictureUrl, isSilhouette, installed);
        }

        #endregion
    }
}
