/*
 * Implements the shared Google+ side of a social adapter on Unity coroutines: each public call
 * creates an AsyncResult, hands a coroutine to CoroutineRunner and returns at once, and the
 * coroutine later fills in data or an error. Single requests go from GetUrl, PostUrl or GetUrlList
 * into DoAnyUrl, which sends, polls until done and hands the body to ParseAndMap. Several people
 * are fetched in one multipart/mixed POST to the batch endpoint. GetResponseParts splits that
 * reply by the boundary in its Content-Type, and each part's body is parsed as JSON and mapped to
 * a SocialUser.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Commons.Utils;
using log4net;
using SocialNetworking;
using UnityEngine;
using Calnorex.Commons.Models.Socials;
using Calnorex.Commons.Native;
using Calnorex.Commons.Profiles;
using Calnorex.Commons.Services.Switches;
using Calnorex.Commons.Utils;
using Calnorex.Commons.Utils.Exceptions;
using Calnorex.Commons.Utils.Json;
using Calnorex.Commons.Utils.Threading;
using Calnorex.Commons.Utils.Unity;
using Calnorex.Commons.Utils.Web;
using Debug = Calnorex.Commons.Utils.Debug;

namespace Calnorex.Commons.Services.Socials.Adapters.GooglePlus {

    public abstract class BaseGooglePlusSocialAdapter : ISocialAdapter {

        #region logger

        /// <summary>
        /// Named after the runtime type, so messages from a subclass carry the subclass name.
        /// </summary>
        protected readonly ILog log;

        #endregion

        #region properties

        /// <summary>
        /// OAuth scope URLs for login, profile and email access, kept as a fixed array for
        /// subclasses.
        /// </summary>
        protected static readonly string[] DEFAULT_SCOPE = new string[] {
                "https://www.googleapis.com/auth/plus.login",
                "https://www.googleapis.com/auth/plus.me",
                "https://www.googleapis.com/auth/userinfo.email",
        };

        /// <summary>
        /// The constructor sets only the logger, so these three properties start null and every
        /// member that uses them throws until they are assigned.
        /// </summary>
        protected ISwitchService SwitchService { get; set; }

        protected ICoroutineRunner CoroutineRunner { get; set; }

        protected INativeAccess NativeAccess { get; set; }
        
        #endregion

        #region constants

        /// <summary>
        /// IsEnabled returns whatever the switch service reports for this key.
        /// </summary>
        private const string SWITCH_ENABLE = "social.adapters.googleplus";
        /// <summary>
        /// Batch bodies open each part with "--batch_googleplus" and end with
        /// "--batch_googleplus--"; this word must match the boundary named in the multipart
        /// Content-Type header.
        /// </summary>
        private const string BOUNDARY = "batch_googleplus";
        private const string BOUNDARY_MARK = "--";
        /// <summary>
        /// {0} is filled with ProfileSettings.GooglePlusAPIKey by every batch method below.
        /// </summary>
        private const string BATCH_URL = "https://content.googleapis.com/batch?key={0}";
        /// <summary>
        /// {0} is an access token, {1} a person id and {2} the fields returned for each item, for
        /// example PUBLIC_FIELDS.
        /// </summary>
        private const string FRIENDS_URL = "https://content.googleapis.com/plus/v1/people/{1}/people/visible?fields=items({2})&access_token={0}";
        /// <summary>
        /// {0} is an API key and {1} a person id; only the image field is requested.
        /// </summary>
        private const string IMAGE_URL = "https://content.googleapis.com/plus/v1/people/{1}?fields=image&key={0}";
        /// <summary>
        /// Only placeholder {1} appears here, so a format argument at index 0 is ignored.
        /// </summary>
        private const string PUBLISH_ACHIEVEMENTS_URL = "https://www.googleapis.com/games/v1/achievements/{1}/unlock";
        private const string GET_ACHIEVEMENTS_URL = "https://www.googleapis.com/games/v1/players/me/achievements";
        /// <summary>
        /// Fields asked for in each batched person request; MapSocialUser(JSONObject) reads exactly
        /// these three.
        /// </summary>
        private const string PUBLIC_FIELDS = "displayName,id,image";
        
        #endregion

        #region interface

        public abstract void Init();

        public abstract AsyncResult<SocialData> Login(bool forceDialog);

        public abstract AsyncResult<IList<SocialUser>> GetFriendsWithApp(Credentials credentials);

        public abstract AsyncResult<IList<SocialUser>> GetFriendsWithoutApp(Credentials credentials);

        public abstract bool SupportRequests();

        public abstract AsyncResult<bool> SendAppRequests(IList<string> socialIds, string title, string message,
            string actionType, string objectId);

        #endregion

        public BaseGooglePlusSocialAdapter() {
            log = LogManager.GetLogger(GetType());
        }

        /// <summary>
        /// Virtual so subclasses can add their own conditions on top of the switch.
        /// </summary>
        public virtual bool IsEnabled { get { return SwitchService.IsEnabled(SWITCH_ENABLE); } }

        /// <summary>
        /// Asks the native layer on every read; nothing is cached here.
        /// </summary>
        public bool HasPermission { get { return NativeAccess.CheckAccountPermission(); } }

        /// <summary>
        /// Forwards to the native layer, passing force unchanged.
        /// </summary>
        public AsyncResult<RequestPermissionsResult> RequestPermission(bool force) { 
           return NativeAccess.RequestAccountPermission(force);
        }
        
        #region map

        /// <summary>
        /// Turns a login result into credentials plus a user profile, both keyed by the person's
        /// id.
        /// </summary>
        protected SocialData MapCredentials(GooglePlusCredentials gcred) {
            //DateTime
            DateTime? birthday = null;
            // A birthday that DateTime.TryParse rejects, including null or empty, leaves birthday
            // null instead of failing the mapping.
            DateTime _birthday;
            if (DateTime.TryParse(gcred.Person.Birthday, out _birthday))
                birthday = _birthday;
            //GooglePlus
            Credentials googleplusCredentials = new Credentials(SocialNetwork.GooglePlus, gcred.Person.Id, gcred.AccessToken);
            // Email comes from the account name, not the person record; the last argument is true
            // exactly when the person has no picture URL.
            SocialUser googleplusUser = new SocialUser(
                SocialNetwork.GooglePlus,
                gcred.Person.Id,
                gcred.Person.Name,
                gcred.AccountName,
                gcred.Person.Gender,
                birthday,
                gcred.Person.PictureUrl,
                string.IsNullOrEmpty(gcred.Person.PictureUrl));
            return new SocialData(googleplusCredentials, googleplusUser);
        }

        /// <summary>
        /// Maps in list order with no filtering, so the output has as many users as the input.
        /// </summary>
        protected IList<SocialUser> MapSocialUser(IList<GooglePlusPerson> list) {
            return list.Select(p => MapSocialUser(p)).ToList();
        }

        /// <summary>
        /// Friends carry only id, name and picture; email and birthday are null and gender is
        /// Unknown.
        /// </summary>
        protected SocialUser MapSocialUser(GooglePlusPerson friend) {
            return new SocialUser(
                SocialNetwork.GooglePlus,
                friend.Id,
                friend.Name,
                null,
                Gender.Unknown,
                null,
                friend.PictureUrl,
                false);
        }

        /// <summary>
        /// Reads id, displayName and image.url from one person resource; the batch methods call
        /// this for each response part.
        /// </summary>
        protected SocialUser MapSocialUser(JSONObject friend) {
            string id = friend.GetString("id");

            string name = friend.GetString("displayName");

            JSONObject image = friend.GetObject("image");
            string url = image.GetString("url");
            SocialUser user = new SocialUser(
                SocialNetwork.GooglePlus,
                id, name, null, Gender.Unknown, null, url, false);
            return user;
        }
        #endregion

        #region utility

        /// <summary>
        /// Expects an object with an "items" array; each element is mapped and any result equal to
        /// default(T), such as null from the mapper, is dropped, so the list can be shorter than
        /// the array.
        /// </summary>
        protected AsyncResult<IList<T>> GetUrlList<T>(string url, Func<JSONObject, T> mapper) {
            return GetUrl<IList<T>>(url, jsonObj => {
                var jsonArray = jsonObj.GetArray("items");
                IList<T> elementsList = new List<T>(jsonArray.Length);
                foreach (JSONValue value in jsonArray) {
                    T elem = mapper(value.Obj);
                    if (!EqualityComparer<T>.Default.Equals(elem, default(T)))
                        elementsList.Add(elem);
                }
                return elementsList;
            });
        }

        /// <summary>
        /// PostUrl and GetUrl share DoAnyUrl; the caller receives the AsyncResult before any
        /// network work starts.
        /// </summary>
        protected AsyncResult<T> PostUrl<T>(string url, IDictionary<string, string> post, Func<JSONObject, T> mapper) {
            AsyncResult<T> result = new AsyncResult<T>();
            CoroutineRunner.Execute(DoAnyUrl(url, post, mapper, result));
            return result;
        }

        protected AsyncResult<T> GetUrl<T>(string url, Func<JSONObject, T> mapper) {
            AsyncResult<T> result = new AsyncResult<T>();
            CoroutineRunner.Execute(DoAnyUrl(url, null, mapper, result));
            return result;
        }

        /// <summary>
        /// The post argument picks the method: null sends a GET, while any non-null dictionary,
        /// even an empty one, sends a POST.
        /// </summary>
        protected IEnumerator DoAnyUrl<T>(string url, IDictionary<string, string> post, Func<JSONObject, T> mapper,
            AsyncResult<T> result) {
            IHttp www = post == null ? HttpFactory.CreateGet(url) : HttpFactory.CreatePost(url, post);
            www.Send();
            // Yielding null waits one frame per check, so isDone is polled once per frame with no
            // timeout.
            while (!www.isDone) {
                yield return null;
            }
            // A transport error ends the coroutine with an error under key "data", and the mapper
            // never runs.
            if (!string.IsNullOrEmpty(www.error)) {
                log.ErrorFormat("Error getting url: {0}", www.error);
                result.SetError("data", www.error);
                yield break;
            }
            T elem = ParseAndMap(www.text, mapper);
            // A mapped value equal to default(T) counts as failure, so null, or false from a bool
            // mapper, or 0 from an int mapper, ends as an error rather than data.
            if (EqualityComparer<T>.Default.Equals(elem, default(T)))
                result.SetError("data", "Error getting object from response");
            else
                result.FillData(elem);
        }

        #endregion


        #region batch url

        /// <summary>
        /// Sends all urls in a single HTTP request and returns one list for them.
        /// </summary>
        protected AsyncResult<IList<T>> GetBatchUrls<T>(IList<string> urls, Func<JSONObject, T> mapper) {
            AsyncResult<IList<T>> result = new AsyncResult<IList<T>>();
            CoroutineRunner.Execute(DoGetBatchUrls(urls, mapper, result));
            return result;
        }

        /// <summary>
        /// Each url becomes one application/http part whose request line holds the full URL.
        /// Content-ID is q plus 20 random characters that are not kept, so results follow response
        /// order, not the order of urls.
        /// </summary>
        protected IEnumerator DoGetBatchUrls<T>(IList<string> urls, Func<JSONObject, T> mapper,
            AsyncResult<IList<T>> batchResult) {
            var builder = new StringBuilder();
            foreach (string url in urls) {
                builder.Append(BOUNDARY_MARK);
                builder.AppendLine(BOUNDARY);
                builder.AppendLine("Content-Type: application/http");
                builder.AppendFormat("Content-ID: <q{0}>\n\n", RandomHelper.GenerateRandomString(20));
                builder.AppendFormat("GET {0}\n\n", url);
            }
            // Closing delimiter, "--batch_googleplus--", after the last part.
            builder.Append(BOUNDARY_MARK);
            builder.Append(BOUNDARY);
            builder.Append(BOUNDARY_MARK);

            string batchUrl = string.Format(BATCH_URL, ProfileSettings.GooglePlusAPIKey);
            string post = builder.ToString();
            byte[] postBytes = Encoding.UTF8.GetBytes(post);
            // The content type names the same boundary word as BOUNDARY, written out literally
            // here.
            IHttp www = HttpFactory.CreatePost(
                batchUrl,
                postBytes,
                "multipart/mixed; boundary=batch_googleplus");
            www.Send();
            while (!www.isDone) {
                yield return null;
            }
            if (!string.IsNullOrEmpty(www.error)) {
                log.ErrorFormat("Error getting batch: {0}", www.error);
                batchResult.SetError("data", www.error);
                yield break;
            }
            var parts = GetResponseParts(www);
            // Fewer parts only logs a warning; whatever came back is still processed.
            if (parts.Length < urls.Count) {
                log.WarnFormat("Batch received less parts than requested: {0} < {1}", parts.Length, urls.Count);
            }
            IList<T> list = new List<T>(parts.Length);
            foreach (string part in parts) {
                // Taking the last blank line skips every header block in the part, the MIME part
                // headers and the embedded HTTP status and headers, leaving the JSON body with its
                // leading line breaks.
                int idx = part.LastIndexOf("\r\n\r\n");
                if (idx >= 0) {
                    string subPart = part.Substring(idx);
                    T elem = ParseAndMap(subPart, mapper);
                    if (!EqualityComparer<T>.Default.Equals(elem, default(T))) {
                        list.Add(elem);
                    }
                }
                else {
                    log.ErrorFormat("Found invalid response in part: {0}", part);
                }
            }
            // One mapped part is enough for success; when no part maps, the whole batch ends as an
            // error.
            if (list.Count > 0)
                batchResult.FillData(list);
            else
                batchResult.SetError("data", "Can't get batch data");
        }

        /// <summary>
        /// Two separate try blocks let the log tell a JSON parse failure from a mapper failure;
        /// both return default(T), which callers read as no element.
        /// </summary>
        private T ParseAndMap<T>(string text, Func<JSONObject, T> mapper) {
            JSONObject jsonObj;
            try {
                jsonObj = JSONObject.Parse(text);
            } catch (Exception ex) {
                string exceptionMessage = ex.Message + Environment.NewLine + ex.StackTrace;
                log.ErrorFormat("There was an error parsing JSON={0}; ERROR={1}", text, exceptionMessage);
                return default(T);
            }
            try {
                return mapper(jsonObj);
            } catch (Exception ex) {
                log.ErrorFormat("There was an error mapping JSON: {0}", ex.Message);
                return default(T);
            }
        }


        /// <summary>
        /// With no Content-Type header, or one without a boundary parameter, the whole body becomes
        /// a single part. The header is looked up under the upper-case key "CONTENT-TYPE".
        /// </summary>
        protected static string[] GetResponseParts(IHttp www) {
            string[] parts;
            if (!www.responseHeaders.ContainsKey("CONTENT-TYPE"))
                parts = new[] {www.text};
            else {
                string contentType = www.responseHeaders["CONTENT-TYPE"];
                int idx = contentType.LastIndexOf("boundary=");
                if (idx < 0)
                    parts = new[] {www.text};
                else {
                    // Everything after "boundary=" to the end of the header is used: for
                    // "multipart/mixed; boundary=batch_xyz" the text is split on "--batch_xyz".
                    string boundary = contentType.Substring(idx + "boundary=".Length);
                    Debug.LogFormat("Boundary word is: {0}", boundary);
                    // RemoveEmptyEntries drops the empty piece before the first delimiter, and the
                    // last piece, starting with the closing "--", is dropped below. Example:
                    // "--b\r\nA\r\n--b\r\nB\r\n--b--" splits into "\r\nA\r\n", "\r\nB\r\n" and
                    // "--", and parts keeps the first two.
                    string[] split = www.text.Split(new[] {string.Format("--{0}", boundary)}, StringSplitOptions.RemoveEmptyEntries);
                    if (split.Length > 0) {
                        parts = new string[split.Length - 1];
                        Array.Copy(split, parts, split.Length - 1);
                    }
                    else {
                        parts = split;
                    }
                }
            }
            return parts;
        }

        #endregion

        #region pictures and social data

        /// <summary>
        /// Returns a map from social id to picture URL, fetched for all ids in one batch request.
        /// </summary>
        public AsyncResult<Dictionary<string, string>> GetPicturesUrls(Credentials credentials, IList<string> socialIds
            ) {
            AsyncResult<Dictionary<string, string>> result = new AsyncResult<Dictionary<string, string>>();
            CoroutineRunner.Execute(DoGetPicturesUrls(socialIds, result));
            return result;
        }

        protected IEnumerator DoGetPicturesUrls(IList<string> socialIds,
            AsyncResult<Dictionary<string, string>> socialResult) {
            Debug.LogFormat("GooglePlusSocialAdapter::GetPicturesUrls() socialIds={0}", CollectionsHelper.ToString(socialIds));
            var builder = new StringBuilder();
            // Content-ID is q plus the social id, and the request line is a path relative to the
            // batch host, asking only for PUBLIC_FIELDS.
            foreach (string socialId in socialIds) {
                builder.Append(BOUNDARY_MARK);
                builder.AppendLine(BOUNDARY);
                builder.AppendLine("Content-Type: application/http");
                builder.AppendFormat("Content-ID: <q{0}>\n\n", socialId);
                builder.AppendFormat("GET /plus/v1/people/{0}?fields={1}\n\n", socialId, PUBLIC_FIELDS);
            }
            builder.Append(BOUNDARY_MARK);
            builder.Append(BOUNDARY);
            builder.Append(BOUNDARY_MARK);

            string url = string.Format(BATCH_URL, ProfileSettings.GooglePlusAPIKey);
            string post = builder.ToString();
            Debug.LogFormat("Going to send:\n{0}", post);
            byte[] postBytes = Encoding.UTF8.GetBytes(post);
            IHttp www = HttpFactory.CreatePost(
                url,
                postBytes,
                string.Format("multipart/mixed; boundary={0}", BOUNDARY));
            www.Send();
            while (!www.isDone) {
                yield return null;
            }
            // Set only on error branches and used just for logging and the error message.
            string errorMessage;
            if (!string.IsNullOrEmpty(www.error)) {
                errorMessage = string.Format("Error getting social info: {0}", www.error);
                Debug.LogError(errorMessage);
                socialResult.SetError("data", errorMessage);
                yield break;
            }
            Debug.LogFormat("Response: {0}", www.text);
            var parts = GetResponseParts(www);
            var pictures = new Dictionary<string, string>();
            // A bad part is logged and skipped, unlike DoGetSocial, which stops at the first bad
            // part.
            foreach (string part in parts) {
                Debug.LogFormat("Found part:\n{0}<<<<<<<<<<<", part);
                int idx = part.LastIndexOf("\r\n\r\n");
                if (idx >= 0) {
                    string subPart = part.Substring(idx);
                    try {
                        JSONObject jsonObj = JSONObject.Parse(subPart);
                        SocialUser socialUser = MapSocialUser(jsonObj);
                        // Dictionary.Add throws on a repeated id; the catch below logs it like a
                        // parse error, and the first URL stored for that id stays.
                        pictures.Add(socialUser.SocialId, socialUser.PictureUrl);
                    } catch (Exception ex) {
                        string exceptionMessage = ex.Message + Environment.NewLine + ex.StackTrace;
                        errorMessage = string.Format("There was an error parsing JSON={0}; ERROR={1}", subPart,
                            exceptionMessage);
                        Debug.LogError(errorMessage);
                    }
                }
                else {
                    errorMessage = string.Format("Found invalid response in part: {0}", part);
                    Debug.LogError(errorMessage);
                }
            }
            // One mapped picture is enough for data; with none the result is an error under key
            // "data".
            if (pictures.Count > 0)
                socialResult.FillData(pictures);
            else
                socialResult.SetError("data", "Can't get GooglePlus pictures");
        }

        /// <summary>
        /// Returns full SocialUser records for the ids, using the same batch format as
        /// GetPicturesUrls.
        /// </summary>
        public AsyncResult<IList<SocialUser>> GetSocial(Credentials credentials, IList<string> socialIds,
            int timeout = 0) {
            AsyncResult<IList<SocialUser>> socialResult = new AsyncResult<IList<SocialUser>>();
            // The coroutine receives only the ids and the result object.
            CoroutineRunner.Execute(DoGetSocial(socialIds, socialResult));
            return socialResult;
        }

        protected IEnumerator DoGetSocial(IList<string> socialIds, AsyncResult<IList<SocialUser>> socialResult) {
            Debug.LogFormat("GooglePlusService::DoGetSocial() socialIds={0}", CollectionsHelper.ToString(socialIds));
            var builder = new StringBuilder();
            // Each id yields one part asking for PUBLIC_FIELDS, with Content-ID q plus the id.
            foreach (string socialId in socialIds) {
                builder.Append(BOUNDARY_MARK);
                builder.AppendLine(BOUNDARY);
                builder.AppendLine("Content-Type: application/http");
                builder.AppendFormat("Content-ID: <q{0}>\n\n", socialId);
                builder.AppendFormat("GET /plus/v1/people/{0}?fields={1}\n\n", socialId, PUBLIC_FIELDS);
            }
            builder.Append(BOUNDARY_MARK);
            builder.Append(BOUNDARY);
            builder.Append(BOUNDARY_MARK);

            string url = string.Format(BATCH_URL, ProfileSettings.GooglePlusAPIKey);
            string post = builder.ToString();
            Debug.LogFormat("Going to send:\n{0}", post);
            byte[] postBytes = Encoding.UTF8.GetBytes(post);
            IHttp www = HttpFactory.CreatePost(
                url,
                postBytes,
                string.Format("multipart/mixed; boundary={0}", BOUNDARY));
            www.Send();
            while (!www.isDone) {
                yield return null;
            }
            string errorMessage;
            if (!string.IsNullOrEmpty(www.error)) {
                errorMessage = string.Format("Error getting social info: {0}", www.error);
                Debug.LogError(errorMessage);
                socialResult.SetError("data", errorMessage);
                yield break;
            }
            Debug.LogFormat("Response: {0}", www.text);
            // With no boundary in the reply, the whole body is treated as one part.
            var parts = GetResponseParts(www);
            var list = new List<SocialUser>();
            foreach (string part in parts) {
                Debug.LogFormat("Found part:\n{0}<<<<<<<<<<<", part);
                int idx = part.LastIndexOf("\r\n\r\n");
                if (idx >= 0) {
                    string subPart = part.Substring(idx);
                    try {
                        JSONObject jsonObj = JSONObject.Parse(subPart);
                        list.Add(MapSocialUser(jsonObj));
                    } catch (Exception ex) {
                        string exceptionMessage = ex.Message + Environment.NewLine + ex.StackTrace;
                        errorMessage = string.Format("There was an error parsing JSON={0}; ERROR={1}", subPart,
                            exceptionMessage);
                        Debug.LogError(errorMessage);
                        // A bad part fails the whole result, which then gets no data.
                        socialResult.SetError(errorMessage);
                        yield break;
                    }
                }
                else {
                    errorMessage = string.Format("Found invalid response in part: {0}", part);
                    Debug.LogError(errorMessage);
                    socialResult.SetError(errorMessage);
                    yield break;
                }
            }
            // Reached only when every part mapped; the list is empty when there were no ids.
            socialResult.FillData(list);
        }

        #endregion
        /// <summary>
        /// Hands back an AsyncResult built with the key "support" and a message, without starting a
        /// coroutine, so no network request is made.
        /// </summary>
        public AsyncResult<bool> ShowAppInviteDialog(string title, string message) {
            return new AsyncResult<bool>("support", "Google+ users cannot invite other users");
        }
    }
}
