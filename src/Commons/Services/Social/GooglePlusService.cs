/*
 * Implements the social service on a Google Plus client chosen in Init. Login, token refresh,
 * logout, friend lists, native achievements and sharing go to that client, and AsyncResultWrapper
 * maps login and refresh results into Credentials. Profile lookups, pictures, silent achievement
 * unlocks and the achievement list are HTTP requests run as coroutines on CoroutineRunner; each
 * fills or fails an AsyncResult that the public method returns at once. GooglePlayAchievement
 * turns each item of the achievement-list response into an IAchievement.
 */
using Commons.Backend.Rest;
using Commons.Models.Settings;
using Commons.Models.Social;
using Commons.Models.Users;
using Commons.Services.Unity;
using Commons.Utils;
using SocialNetworking;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace Commons.Services.Social
{
	public class GooglePlusService : ISocialService
	{
		/// <summary>
		/// Multipart delimiter word for the batch body built in DoGetSocial; the same word is sent
		/// in the request's Content-Type header, so the two stay in step.
		/// </summary>
		private const string BOUNDARY = "batch_googleplus";
		private const string BOUNDARY_MARK = "--";

		/// <summary>
		/// DoGetSocial fills {0} with GameSettings.GooglePlusAPIKey.
		/// </summary>
		private static string BATCH_URL { get { return GameSettings.GooglePlusBatchUrl; } }
		/// <summary>
		/// Placeholders: {0} access token, {1} the path segment after people/, {2} the field list
		/// inside items(...).
		/// </summary>
		private const string FRIENDS_URL = "https://content.googleapis.com/plus/v1/people/{1}/people/visible?fields=items({2})&access_token={0}";
		/// <summary>
		/// DoGetPictureOf fills {0} with the API key and {1} with the social id.
		/// </summary>
		private static string IMAGE_URL { get { return GameSettings.GooglePlusImageUrl; } }
		/// <summary>
		/// DoAchieve fills {0} with the access token and {1} with the achievement id.
		/// </summary>
		private static string PUBLISH_ACHIEVEMENTS_URL { get { return GameSettings.GoogleAchievementUnlockUrl; } }
		private static string GET_ACHIEVEMENTS_URL { get { return GameSettings.GoogleAchievementsUrl; } }
		/// <summary>
		/// MapSocialUser(JSONObject) reads exactly these three fields from each person.
		/// </summary>
		private const string PUBLIC_FIELDS = "displayName,id,image";

		#region ISocialService implementation

		/// <summary>
		/// Must be assigned before GetSocial, GetPictureOf, GetAchievements or a silent Achieve,
		/// since each hands a coroutine to it.
		/// </summary>
		public Commons.Services.Unity.ICoroutineRunner CoroutineRunner;

		private SocialNetworking.IGooglePlusClient client;

		/// <summary>
		/// The null client until Init chooses by platform.
		/// </summary>
		public GooglePlusService()
		{
			this.client = new GooglePlusNull();
		}

		private static readonly string[] DEFAULT_SCOPE = new string[] { 
			"https://www.googleapis.com/auth/plus.login", 
			"https://www.googleapis.com/auth/userinfo.email",
			"https://www.googleapis.com/auth/games"
		};

		/// <summary>
		/// Only Android has the native client; elsewhere GooglePlusNull answers "not supported"
		/// and Enabled is false.
		/// </summary>
		public void Init()
		{
			this.client = Application.platform == RuntimePlatform.Android ? (IGooglePlusClient)new GooglePlusAndroid() : new GooglePlusNull();
			this.client.Init(DEFAULT_SCOPE);
		}

		public bool Enabled 
		{
			get { return this.client.Enabled; }
		}

		public bool SupportAppRequest
		{
			get { return true; }
		}

		public bool HasFriends
		{
			get { return true; }
		}

		public bool HasSocial
		{
			get { return true; }
		}

		public bool HasAnonymousSocial
		{
			get { return true; }
		}

        public bool HasAchievements
        {
            get { return true; }
        }

		public SocialNetwork SocialNetwork
		{
			get { return SocialNetwork.GooglePlus; }
		}

		public AsyncResult<Credentials> Authenticate(bool forceDialog)
		{
			// MapCredentials turns the client's GooglePlusCredentials into Credentials once its
			// result arrives.
			return new AsyncResultWrapper<GooglePlusCredentials, Credentials>(this.client.Login(forceDialog), MapCredentials);
		}

		public AsyncResult<Credentials> RefreshToken(Credentials credentials)
		{
			// The token is refreshed by account e-mail. Credentials.RefreshToken then folds the
			// new token into the given credentials.
			var result = this.client.RefreshToken(credentials.Email);
			return new AsyncResultWrapper<string, Credentials>(result, delegate(string token) { return credentials.RefreshToken(token);});
		}

		public bool IsLoggedIn()
		{
			return this.client.IsLoggedIn();
		}

		public void Logout()
		{
			Debug.Log("Manager logout: " + this.client.GetType().Name);
			this.client.Logout();
		}

		public AsyncResult<IList<SocialUser>> GetFriends(Credentials credentials, int timeout = 0)
		{
			// Friends come from the native client alone; without native friend support an
			// already-failed result is returned.
			if (!this.client.NativeFriends)
			{
				return AsyncResultHelper.CreateError<IList<SocialUser>>("GetFriends not supported");
			}

			return this.client.GetFriends();
		}

		public AsyncResult<IList<SocialUser>> GetInvitableFriends(Credentials credentials, int timeout = 0)
		{
			if (!this.client.NativeFriends)
			{
				return AsyncResultHelper.CreateError<IList<SocialUser>>("GetInvitableFriends not supported");
			}

			return this.client.GetInvitableFriends();
		}
		
		public AsyncResult<IList<SocialUser>> GetSocial(IList<string> socialIds, int timeout = 0)
		{
			var result = new AsyncResult<IList<SocialUser>>(timeout);
			this.CoroutineRunner.Execute(DoGetSocial(socialIds, result));
			return result;
		}

		/// <summary>
		/// Looks up many people in one HTTP request, with each id as one application/http part of a
		/// multipart/mixed batch. For ids a and b the body holds --batch_googleplus, Content-Type
		/// and Content-ID &lt;qa&gt; lines, a blank line and GET
		/// /plus/v1/people/a?fields=displayName,id,image. The same follows for b, and the body ends
		/// with --batch_googleplus--.
		/// </summary>
		protected IEnumerator DoGetSocial(IList<string> socialIds, AsyncResult<IList<SocialUser>> socialResult)
		{
			var builder = new StringBuilder();
			foreach (var socialId in socialIds)
			{
				builder.Append(GooglePlusService.BOUNDARY_MARK);
				builder.AppendLine(GooglePlusService.BOUNDARY);
				builder.AppendLine("Content-Type: application/http");
				builder.AppendFormat("Content-ID: <q{0}>\n\n", socialId);
				builder.AppendFormat("GET /plus/v1/people/{0}?fields={1}\n\n", socialId, GooglePlusService.PUBLIC_FIELDS);
			}
			builder.Append(GooglePlusService.BOUNDARY_MARK);
			builder.Append(GooglePlusService.BOUNDARY);
			builder.Append(GooglePlusService.BOUNDARY_MARK);

			var url = string.Format(GooglePlusService.BATCH_URL, GameSettings.GooglePlusAPIKey);
			var post = builder.ToString();
			Debug.LogFormat("Going to send:\n{0}", post);
			var postBytes = Encoding.UTF8.GetBytes(post);
			var headers = new Dictionary<string, string>();
			// The boundary named here must equal the word written between the parts, or the body
			// cannot be split into its requests.
			headers.Add("Content-Type", string.Format("multipart/mixed; boundary={0}", GooglePlusService.BOUNDARY));

			var www = new WWW(url, postBytes, headers);
			yield return www;
			var errorMessage = "";
			if (!String.IsNullOrEmpty(www.error))
			{
				errorMessage = string.Format("Error getting social info: {0}", www.error);
				Debug.LogError(errorMessage);
				socialResult.SetError(errorMessage);
				yield break;
			}

			Debug.LogFormat("Response: {0}", www.text);

			// Each response part answers one request, and its JSON body follows the part's last
			// CRLF CRLF.
			var parts = GetResponseParts(www);
			var list = new List<SocialUser>();
			foreach (var part in parts)
			{
				Debug.LogFormat("Found part:\n{0}<<<<<<<<<<<", part);
				var idx = part.LastIndexOf("\r\n\r\n");
				if (idx >= 0)
				{
					var subPart = part.Substring(idx);
					try
					{
						var jsonObj = JSONObject.Parse(subPart);
						list.Add(MapSocialUser(jsonObj));
					}
					catch (Exception e)
					{
						// A bad part, including an exception from MapSocialUser over a missing
						// field, fails the result, but the loop goes on. FillData below is still
						// called with the users parsed so far.
						errorMessage = string.Format("There was an error parsing JSON: {0}", e.Message);
						Debug.LogError(errorMessage);
						socialResult.SetError(errorMessage);
					}

				}
				else
				{
					errorMessage = string.Format("Found invalid response in part: {0}", part);
					Debug.LogError(errorMessage);
					socialResult.SetError(errorMessage);
				}
			}

			socialResult.FillData(list);
		}

		public AsyncResult<string> GetPictureOf(string socialId)
		{
			var result = new AsyncResult<string>();
			this.CoroutineRunner.Execute(DoGetPictureOf(result, socialId));
			return result;
		}

		private IEnumerator DoGetPictureOf(AsyncResult<string> result, string socialId)
		{
			var url = string.Format(GooglePlusService.IMAGE_URL, GameSettings.GooglePlusAPIKey, socialId);
			var www = new WWW(url);
			yield return www;

			if(!String.IsNullOrEmpty(www.error))
			{
				Debug.LogErrorFormat("Error getting image of {1} at {2}: {0}", www.error, socialId, this.SocialNetwork.Name);
				result.SetError(www.error);
				yield break;
			}

			// The URL is read from image.url; a reply without an image object fails the result.
			var jsonObj = JSONObject.Parse(www.text);
			var image = jsonObj.GetObject("image");
			if (image != null)
			{
				var imageUrl = image.GetString("url");
				result.FillData(imageUrl);
				yield break;
			}
			result.SetError("Cannot get image url from response");
		}

		/// <summary>
		/// Birthday is optional: null or text that DateTime.TryParse rejects leaves birthdate null.
		/// </summary>
		private Credentials MapCredentials(GooglePlusCredentials gcred)
		{
			var birthdate = new DateTime?();
			DateTime jBirthdate;
			if (DateTime.TryParse(gcred.Person.Birthday, out jBirthdate)){
				birthdate = jBirthdate;
			}
			return new Credentials(SocialNetwork, gcred.Person.Id, gcred.AccessToken, gcred.Person.Name, gcred.AccountName, gcred.Person.Gender, birthdate);
		}

		private IList<SocialUser> MapSocialUser(IList<GooglePlusPerson> list)
		{
			return list.Select(p => MapSocialUser(p)).ToList();
		}

		private SocialUser MapSocialUser(GooglePlusPerson friend)
		{
			return new SocialUser(SocialNetwork.GooglePlus, friend.Id, friend.Name, friend.PictureUrl, false, true);
		}

		/// <summary>
		/// Any exception from a missing id, displayName or image is caught by the try in
		/// DoGetSocial.
		/// </summary>
		private SocialUser MapSocialUser(JSONObject friend)
		{
			var id = friend.GetString("id");
			var name = friend.GetString("displayName");
			var pictureUrl = friend.GetObject("image").GetString("url");
			var user = new SocialUser(SocialNetwork, id, name, pictureUrl, false, true);
			Debug.Log("google plus user: " + user);
			return user;
		}

		/// <summary>
		/// Splits a multipart body on --boundary, with the word taken after boundary= in the
		/// response's Content-Type header. Without that header or parameter, the whole text is
		/// returned as the single part.
		/// </summary>
		protected static string[] GetResponseParts(WWW www)
		{
			if (!www.responseHeaders.ContainsKey("CONTENT-TYPE"))
			{
				return new string[] { www.text };
			}

			var contentType = www.responseHeaders["CONTENT-TYPE"];
			var bIdx = contentType.LastIndexOf("boundary=");
			if (bIdx < 0)
			{
				return new string[] { www.text };
			}

			var boundary = contentType.Substring(bIdx + "boundary=".Length);
			Debug.LogFormat("Boundary word is: {0}", boundary);
			// With boundary b, the text --b A --b B --b-- splits, after empty entries are removed,
			// into A, B and the trailing --. The copy below drops that last entry.
			var parts = www.text.Split(new string[] { string.Format("--{0}", boundary) }, StringSplitOptions.RemoveEmptyEntries);

			if (parts.Length > 0)
			{
				var removedDebris = new string[parts.Length - 1];
				Array.Copy(parts, removedDebris, parts.Length - 1);
				return removedDebris;
			}
			return parts;
		}

		/// <summary>
		/// Only message and to are used; the shared link is always the market url. The native
		/// share reports nothing back, so callback is called at once without an error.
		/// </summary>
		public void AppRequest(string message, string[] to, string filters, string[] excludeIds,
			int? maxRecipients, string data, string title, string actionType, string objectId, Action<object, string> callback)
		{
			this.client.Share(message, GameSettings.MarketPublicUrl, to);
			if (callback != null)
			{
				callback(null, null);
			}
		}

		/// <summary>
		/// Returns false for an empty id or null credentials. Otherwise it returns true once the
		/// unlock is handed off, not when it succeeds. With silent the unlock is posted by
		/// DoAchieve; otherwise the native client does it.
		/// </summary>
		public bool Achieve(Credentials credentials, string achievementId, bool silent)
		{
			if (string.IsNullOrEmpty(achievementId))
			{
				return false;
			}
			Debug.LogFormat("Achieve {0} with {1}", achievementId, credentials);
			if (credentials == null)
			{
				return false;
			}
			if (silent)
			{
				this.CoroutineRunner.Execute(DoAchieve(credentials, achievementId, silent));
			}
			else
			{
				this.client.Achieve(achievementId);
			}
			return true;
		}

		/// <summary>
		/// Posts an empty form with the token both in the URL and as a Bearer header, and polls
		/// isDone once per frame. The outcome is only logged.
		/// </summary>
		private IEnumerator DoAchieve(Credentials credentials, string achievementId, bool silent)
		{
			var url = string.Format(GooglePlusService.PUBLISH_ACHIEVEMENTS_URL, credentials.Token, achievementId);

			Debug.LogFormat("Going to send:\n{0}", url);

			var www = new HttpPost(url, new Dictionary<string, string>());
			www.AddRequestHeader("Authorization", string.Format("Bearer {0}", credentials.Token));
			www.Send();
			while(!www.isDone)
			{ 
				yield return null;
			}
			if (!String.IsNullOrEmpty(www.error))
			{
				Debug.LogErrorFormat("Achievement failed: {0}", www.error);
			}
			else
			{
				Debug.LogFormat("Achievement OK: {0}", www.text);
			}
		}

        public void ShowAchievementsUI()
        {
            this.client.ShowAchievementsUI();
        }

        public AsyncResult<IList<IAchievement>> GetAchievements(Credentials credentials)
        {
            var result = new AsyncResult<IList<IAchievement>>();
            this.CoroutineRunner.Execute(DoGetAchievements(result, credentials));
            return result;
        }

        /// <summary>
        /// Fails on a transport error, a kind other than games#playerAchievementListResponse, or a
        /// missing items array. Items rejected by Parse are logged and skipped, so the list can be
        /// shorter than items.
        /// </summary>
        private IEnumerator DoGetAchievements(AsyncResult<IList<IAchievement>> result, Credentials credentials)
        {
            var url = GooglePlusService.GET_ACHIEVEMENTS_URL;

            Debug.LogFormat("Going to send:\n{0}", url);

            var www = new HttpGet(url);
            // credentials must be non-null, since its Token is read here.
            www.AddRequestHeader("Authorization", string.Format("Bearer {0}", credentials.Token));
            www.Send();
            while (!www.isDone)
            {
                yield return null;
            }
            if (!String.IsNullOrEmpty(www.error))
            {
                Debug.LogErrorFormat("Achievement list failed: {0}", www.error);
                result.SetError(www.error);
                yield break;
            }

            var json = JSONObject.Parse(www.text);
            var kind = json.GetString("kind");
            if (kind != "games#playerAchievementListResponse")
            {
                Debug.LogErrorFormat("Unexpected response: {0}", www.text);
                result.SetError("Unexpected response kind={0}", kind);
                yield break;
            }

            var list = json.GetArray("items");
            if (list == null)
            {
                Debug.LogErrorFormat("Unexpected response: {0}", www.text);
                result.SetError("Missing items");
                yield break;
            }

            IList<IAchievement> resultList = new List<IAchievement>();
            foreach (var item in list)
            {
                var obj = item.Obj;
                try
                {
                    resultList.Add(GooglePlayAchievement.Parse(obj));
                }
                catch (Exception e)
                {
                    Debug.LogErrorFormat("Exception parsing achievement: {0}", e.Message);
                }
            }

            result.FillData(resultList);
        }

        #endregion
    }

    public class GooglePlayAchievement : IAchievement
    {
        private const string JSON_KIND = "games#playerAchievement";

        /// <summary>
        /// Revealed by default, with completed and hidden false and percentCompleted at 0.
        /// </summary>
        public GooglePlayAchievement(string id)
        {
            this.id = id;
            this.state = GooglePlusAchievementState.Revealed;
        }

        /// <summary>
        /// Only Unlocked sets completed and 100 percent; percentCompleted uses the 0 to 100 range.
        /// Only Hidden sets hidden.
        /// </summary>
        public GooglePlayAchievement(string id, GooglePlusAchievementState state)
        {
            this.id = id;
            this.state = state;
            this.hidden = state == GooglePlusAchievementState.Hidden;
            if (state == GooglePlusAchievementState.Unlocked)
            {
                this.completed = true;
                this.percentCompleted = 100d;
            }
            
        }

        /// <summary>
        /// Always answers false, because progress cannot be reported through this type.
        /// </summary>
        public void ReportProgress(Action<bool> callback)
        {
            if (callback != null)
            {
                callback(false);
            }
        }

        public string id { get; set; }
        public double percentCompleted { get; set; }

        public bool completed { get; protected set; }
        public bool hidden { get; protected set; }

        /// <summary>
        /// Nothing here sets it, so it keeps default(DateTime).
        /// </summary>
        public DateTime lastReportedDate { get; protected set; }

        public GooglePlusAchievementState state { get; protected set; }

        public enum GooglePlusAchievementState
        {
            Revealed,
            Unlocked,
            Hidden
        }

        /// <summary>
        /// Throws ArgumentException when kind is not games#playerAchievement or the state name is
        /// unknown. The state is matched ignoring case, so UNLOCKED gives Unlocked, which the
        /// constructor turns into completed at 100 percent.
        /// </summary>
        public static GooglePlayAchievement Parse(JSONObject obj)
        {
            var kind = obj.GetString("kind");
            if (kind != JSON_KIND)
            {
                throw new ArgumentException("Invalid kind. Received: " + kind + " Expected: " + JSON_KIND);
            }
            var id = obj.GetString("id");
            var stateStr = obj.GetString("achievementState");
            var state = (GooglePlusAchievementState) Enum.Parse(typeof(GooglePlusAchievementState), stateStr, true);
            return new GooglePlayAchievement(id, state);
        }
    }
}
