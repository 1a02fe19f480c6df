/*
 * Signs a user in with Google and looks up public profile data through Google's HTTP batch
 * endpoint. Login asks the subclass's DoLogin to start a native flow and hands back a wrapped
 * pending result. OnLoginSucceded and OnLoginFailed later complete that one pending result, or
 * raise RetroactiveLogin when none is waiting. GetSocial and GetPicturesUrls build a
 * multipart/mixed POST with one sub-request per id, run it as a coroutine on CoroutineRunner, and
 * map each response part through MapSocialUser. Friends, requests and invites are not supported
 * and return an already failed result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using log4net;
using UnityEngine;
using Commons.Utils;
using Calnorex.Commons.Models.Socials;
using Calnorex.Commons.Native;
using Calnorex.Commons.Profiles;
using Calnorex.Commons.Services.Socials.Adapters;
using Calnorex.Commons.Services.Switches;
using Calnorex.Commons.Utils;
using Calnorex.Commons.Utils.Json;
using Calnorex.Commons.Utils.Threading;
using Calnorex.Commons.Utils.Unity;
using Calnorex.Commons.Utils.Web;
using SocialNetworking;

namespace Calnorex.Commons.Services.Socials.Adapters.Google
{

        public abstract class BaseGoogleSocialAdapter : ISocialAdapter

        {
		protected readonly ILog logger;
        /// <summary>
        /// Switch key checked by IsEnabled; when the switch is off, the adapter reports itself
        /// disabled.
        /// </summary>
        private const string SWITCH_ENABLE="social.adapters.googleplus";

		/// <summary>
		/// The same word separates the parts in the request body and is sent in the Content-Type
		/// header, so the two must match.
		/// </summary>
		private const String BOUNDARY = "batch_googleplus";
		private const String BOUNDARY_MARK = "--";
		private const String BATCH_URL = "https://content.googleapis.com/batch?key={0}";
		private const String PUBLISH_ACHIEVEMENTS_URL = "https://www.googleapis.com/games/v1/achievements/{1}/unlock";
		private const String GET_ACHIEVEMENTS_URL = "https://www.googleapis.com/games/v1/players/me/achievements";
		/// <summary>
		/// Fields asked for on each person; MapSocialUser(JSONObject) reads exactly these (id,
		/// displayName, image.url).
		/// </summary>
		private const String PUBLIC_FIELDS = "displayName,id,image";

		/// <summary>
		/// Raised when a sign-in succeeds while no Login call is waiting, so listeners can still
		/// take the credentials.
		/// </summary>
		public event Action<GoogleCredentials> RetroactiveLogin;
		protected ISwitchService SwitchService { get; set; }
		protected ICoroutineRunner CoroutineRunner { get; set; }
		protected INativeAccess NativeAccess { get; set; }
		/// <summary>
		/// The single login in flight; the callbacks complete it and then set it back to null.
		/// </summary>
		private AsyncResult<GoogleCredentials> loginResult;

		public BaseGoogleSocialAdapter ()
		{
			logger=LogManager.GetLogger (this.GetType());
		}

		public abstract void Init ();
		protected abstract bool DoLogin(bool forceDialog);

		/// <summary>
		/// Reads SwitchService, so that property must be assigned before IsEnabled is used.
		/// </summary>
		public virtual bool IsEnabled{
			get{ return (SwitchService.IsEnabled(SWITCH_ENABLE)); }
		}

		/*-------------------------------------------------------------------------------*/
		/* -- Login -- */
		/*-------------------------------------------------------------------------------*/

		public AsyncResult<SocialData> Login (bool forceDialog)
		{
			// Only one login can be pending; an earlier caller gets a "canc" error instead of
			// waiting forever.
			if(loginResult != null){
				loginResult.SetError("canc", "Cancel previous login");
			}
			// The local copy keeps the wrapper bound to this attempt even after the field is
			// cleared or replaced by a later Login.
			AsyncResult<GoogleCredentials> googleResult = loginResult = new AsyncResult<GoogleCredentials> ();

			logger.Debug ("Starting google sign-in flow ...");
			// DoLogin only starts the native flow; the outcome arrives later through
			// OnLoginSucceded or OnLoginFailed.
			bool success=DoLogin (forceDialog);
			if(!success){
				// With the field cleared, a late success for this attempt goes to RetroactiveLogin
				// rather than into a result nobody holds.
				loginResult=null;
				return new AsyncResult<SocialData> ("expt", "Error doing login");
			}

			// When googleResult is filled, the wrapper converts the credentials with
			// MapCredentials.
			return new AsyncResultWrapper<GoogleCredentials, SocialData> (googleResult, MapCredentials);
		}

		public void OnLoginSucceded(object sender, GoogleLoginEventArgs args)
		{
			// A success handler that receives a failed event ignores it and leaves the pending
			// login untouched.
			if (!args.Success) {
				logger.ErrorFormat ("Received invalid google login event. Success was expected");
				return;
			}
				
			if(loginResult == null){
				logger.Debug ("Google: Login succeded without pending loginResult. RetroactiveLogin");
				if(RetroactiveLogin != null){
					RetroactiveLogin(args.Credentials);
				}		
			}
			else{
				loginResult.FillData (args.Credentials);
			}
			// Cleared on both branches so the next event cannot complete this result a second
			// time.
			loginResult = null;
		}

		public void OnLoginFailed(object sender, GoogleLoginEventArgs args)
		{
			// A failure event marked as successful is ignored; the pending login stays open.
			if (args.Success) {
				logger.ErrorFormat ("Received invalid google login event. Success was NOT expected");
				return;
			}
				
			if(loginResult == null){
				if(args.IsCancelled){
					logger.WarnFormat ("Google: Login cancelled without pending loginResult.");
				}
				else{
					logger.WarnFormat ("Google: Login failed without pending loginResult. {0}", args.ErrorMessage);
				}		
			}
			else if(args.IsCancelled){
				loginResult.SetError("canc", "User cancelled google sign-in");
			}
			else{
				loginResult.SetError("conn", args.ErrorMessage);
			}
			loginResult = null;
		}
		
		/*-------------------------------------------------------------------------------*/
		/* -- Mapping -- */
		/*-------------------------------------------------------------------------------*/
		
		protected SocialData MapCredentials(GoogleCredentials gcred)
		{
			Credentials credentials = new Credentials (SocialNetwork.GooglePlus, gcred.Person.Id, gcred.AccessToken);
			// The account name fills the fourth field, and the last argument is true only when the
			// picture URL is null or empty.
			SocialUser info=new SocialUser(SocialNetwork.GooglePlus, gcred.Person.Id, gcred.Person.Name, gcred.AccountName, Gender.Unknown, null, gcred.Person.PictureUrl, string.IsNullOrEmpty(gcred.Person.PictureUrl));
			return new SocialData(credentials, info );
		}
		
		protected IList<SocialUser> MapSocialUser(IList<GooglePerson> list){
			return list.Select (p => MapSocialUser (p)).ToList ();
		}

		protected SocialUser MapSocialUser(GooglePerson friend){
			return new SocialUser(SocialNetwork.GooglePlus, friend.Id, friend.Name, null, Gender.Unknown, null, friend.PictureUrl, false);
		}

		/// <summary>
		/// If the response has no "image" object, reading url fails; DoGetSocial and
		/// DoGetPicturesUrls catch that per part.
		/// </summary>
		protected SocialUser MapSocialUser(JSONObject friend)
		{
			String id = friend.GetString ("id");				// person's property id a string
			String displayName = friend.GetString ("displayName");// person's property displayName
			JSONObject imageObj = friend.GetObject ("image");	// person's property image is an object
			String url=imageObj.GetString("url");				// person's image property url
			SocialUser person = new SocialUser (SocialNetwork.GooglePlus, id, displayName, null, Gender.Unknown, null, url, false);
			
			return person;
		}
		
		/// <summary>
		/// Maps each element of the "items" array; a mapper result equal to default(T), such as
		/// null, is left out, so a mapper can skip entries.
		/// </summary>
		protected AsyncResult<IList<T>> GetUrlList<T>(String url, Func<JSONObject,T> mapper)
		{
			return GetUrl<IList<T>> (url, delegate (JSONObject jsonObj) {
				JSONArray list=jsonObj.GetArray("items");
				IList<T> result=new List<T>(list.Length);
				foreach (JSONValue value in list) {
					T mapped=mapper(value.Obj);
					if(!EqualityComparer<T>.Default.Equals(mapped, default(T))){
						result.Add (mapped);
					}	
				}
				return result;
			});
		}

		/// <summary>
		/// Like GetUrl but sends post as a POST body; both return at once and the coroutine
		/// completes the result later.
		/// </summary>
		protected AsyncResult<T> PostUrl<T>(String url, IDictionary<string,string>post, Func<JSONObject,T> mapper)
		{
			AsyncResult<T> result = new AsyncResult<T> ();
			CoroutineRunner.Execute (DoAnyUrl (url, post, mapper, result));
			return result;
		}

		protected AsyncResult<T> GetUrl<T>(String url, Func<JSONObject,T> mapper)
		{
			AsyncResult<T> result = new AsyncResult<T> ();
			CoroutineRunner.Execute (DoAnyUrl (url, null, mapper, result));
			return result;
		}

		protected IEnumerator DoAnyUrl<T> (String url, IDictionary<string,string>post, Func<JSONObject,T> mapper, AsyncResult<T> result)
		{
			IHttp www = post != null
				? HttpFactory.CreatePost (url, post, -1)
				: HttpFactory.CreateGet (url, -1);

			www.Send();
			// Yielding the request hands it to the coroutine runner until the response is in.
			yield return www;

			// A transport error is checked before the body, and an empty body also counts as a
			// "data" error, so the result never stays pending.
			if (!string.IsNullOrEmpty (www.error)) {
				logger.ErrorFormat("Error getting url: {0}", www.error);
				result.SetError("data", www.error);
				yield break;
			} else if (string.IsNullOrEmpty (www.text)) {
				result.SetError ("data", "Empty body received");
				yield break;
			}
			
			// Parse and mapper exceptions become a "data" error instead of escaping the coroutine.
			try {
				T value=ParseAndMap(www.text, mapper);
				result.FillData(value);
			} catch (Exception ex) {
				result.SetError ("data", "Error getting object from response: "+ex.Message);
			} 
		}
		
		/// <summary>
		/// Parse failures are logged with the raw text and rethrown; exceptions from mapper pass to
		/// the caller without logging here.
		/// </summary>
		private T ParseAndMap<T>(string text, Func<JSONObject,T> mapper)
		{
			JSONObject jsonObj;
			try {
				jsonObj = JSONObject.Parse(text);
				if (jsonObj == null) {
					throw new ArgumentException ("Cannot extract JSON object from response");
				}
			} catch (Exception ex) {
				string error = ex.Message + Environment.NewLine + ex.StackTrace;
				logger.ErrorFormat ("There was an error parsing JSON={0}; ERROR={1}", text, error);
				throw;
			}
			return mapper (jsonObj);
		}

		/// <summary>
		/// Splits a multipart response into its parts, or returns the whole body as one part when
		/// there is no Content-Type or no boundary.
		/// </summary>
		protected string[] GetResponseParts (IHttp www)
		{
			string[] parts;
			// The lookup uses the upper-case key exactly, so it depends on how responseHeaders
			// stores header names.
			if (!www.responseHeaders.ContainsKey ("CONTENT-TYPE")) {
				parts = new string[]{ www.text };
			} else {
				string contentType = www.responseHeaders ["CONTENT-TYPE"];
				int pos = contentType.LastIndexOf ("boundary=");
				if (pos < 0) {
					parts = new string[]{ www.text };
				} else {
					// Everything after "boundary=" to the end of the header is taken as the
					// boundary word.
					string boundary = contentType.Substring (pos + "boundary=".Length);
					logger.InfoFormat ("Boundary word is: {0}", boundary);
					
					// Example with boundary b: "--b\r\nA--b\r\nB--b--" splits into "\r\nA",
					// "\r\nB", "--", because the empty leading entry is removed.
					string[] splitParts = www.text.Split (new string[]{ string.Format ("--{0}", boundary) }, StringSplitOptions.RemoveEmptyEntries);
					if (splitParts.Length > 0) {
						// The last entry is the tail after the closing marker ("--" in the
						// example), so it is dropped and two parts remain.
						parts = new string[splitParts.Length - 1];
						Array.Copy (splitParts, parts, splitParts.Length - 1);
					} else {
						parts = splitParts;
					}
				}
			}
			return parts;
		}

		
		public AsyncResult<Dictionary<string, string>> GetPicturesUrls (Credentials credentials, IList<string> socialIds)
		{
			AsyncResult<Dictionary<string, string>> result = new AsyncResult<Dictionary<string, string>> ();
			CoroutineRunner.Execute (DoGetPicturesUrls (socialIds, result));
			return result;
		}

		protected IEnumerator DoGetPicturesUrls(IList<string> socialIds, AsyncResult<Dictionary<string, string>> socialResult)
		{
			logger.InfoFormat ("GooglePlusSocialAdapter::GetPicturesUrls() socialIds={0}",CollectionsHelper.ToString (socialIds));
			
			// Each id becomes one part with Content-ID <q{id}> and a GET line; the body ends with
			// "--batch_googleplus--". With no ids, only that closing marker is sent.
			StringBuilder builder = new StringBuilder ();
			foreach (string socialId in socialIds) {
				builder.Append (BOUNDARY_MARK);
				builder.AppendLine (BOUNDARY);
				builder.AppendLine ("Content-Type: application/http");
				builder.AppendFormat ("Content-ID: <q{0}>\n\n", socialId);
				builder.AppendFormat ("GET /plus/v1/people/{0}?fields={1}\n\n", socialId, PUBLIC_FIELDS);
			}
			builder.Append (BOUNDARY_MARK);
			builder.Append (BOUNDARY);
			builder.Append (BOUNDARY_MARK);
			
			
			string url = string.Format (BATCH_URL, ProfileSettings.GoogleAPIKey);
			string post = builder.ToString ();
			logger.InfoFormat ("Going to send:\n{0}", post);
			byte[] postBytes = UTF8Encoding.UTF8.GetBytes (post);
			
			IHttp www = HttpFactory.CreatePost (url, postBytes, string.Format ("multipart/mixed; boundary={0}", BOUNDARY), -1);
			www.Send ();
			// Polls every frame until the request finishes, instead of yielding the request
			// itself.
			while (!www.isDone) {
				yield return null;
			}

			if (!string.IsNullOrEmpty (www.error)) {
				string error=string.Format ("Error getting social info: {0}", www.error);
				logger.Error (error);
				socialResult.SetError ("data", error);
				yield break;
			}
			
			logger.ErrorFormat ("Response: {0}", www.text);
			
			string[] parts=GetResponseParts(www);
			Dictionary<string, string> pictures = new Dictionary<string, string> ();
			foreach (string part in parts) {
				logger.DebugFormat ("Found part:" +
				                    "\n{0}<<<<<<<<<<<", part);
				// The JSON starts after the last blank line, which skips the part's own headers
				// and the embedded HTTP status and headers.
				int pos = part.LastIndexOf ("\r\n\r\n");
				if (pos >= 0) {
					string json = part.Substring (pos);
					try {
						JSONObject jsonObj = JSONObject.Parse (json);
						SocialUser info = MapSocialUser (jsonObj);
						// Keyed by the id in the response; a duplicate id makes Add throw, which
						// is caught and logged below.
						pictures.Add (info.SocialId, info.PictureUrl);
					} catch (Exception ex) {
						string error = ex.Message + Environment.NewLine + ex.StackTrace;
						error = string.Format ("There was an error parsing JSON={0}; ERROR={1}", json, error);
						logger.Error (error);
					}
				} else {
					string error = string.Format ("Found invalid response in part: {0}", part);
					logger.Error (error);
				}
			}
			// Fails only when no part gave a picture at all.
			if(pictures.Count>0){
				socialResult.FillData (pictures);
			}
			else{
				socialResult.SetError ("data", "Can't get GooglePlus pictures");
			}
		}

		/*-------------------------------------------------------------------------------*/
		/* -- USERS -- */
		/*-------------------------------------------------------------------------------*/

		public AsyncResult<IList<SocialUser>> GetFriendsWithApp (Credentials credentials)
		{
			// Returns a result that has already failed with "support", without any network call.
			return new AsyncResult<IList<SocialUser>> ("support", "Friends not supported");
		}

		public AsyncResult<IList<SocialUser>> GetFriendsWithoutApp (Credentials credentials)
		{
			return new AsyncResult<IList<SocialUser>> ("support", "Invitable Friends not supported");
		}
		
		public AsyncResult<IList<SocialUser>> GetSocial (Credentials credentials, IList<string> socialIds, int timeout=0)
		{
			AsyncResult<IList<SocialUser>> result = new AsyncResult<IList<SocialUser>> ();
			CoroutineRunner.Execute (DoGetSocial (socialIds, result));
			return result;
		}
		
		/// <summary>
		/// Sends the same batch as DoGetPicturesUrls but is stricter: any part that has no body or
		/// fails to parse fails the whole call with "resp".
		/// </summary>
		protected IEnumerator DoGetSocial(IList<string> socialIds, AsyncResult<IList<SocialUser>> socialResult)
		{
			logger.InfoFormat ("GooglePlusService::DoGetSocial() socialIds={0}", CollectionsHelper.ToString(socialIds));
			
			StringBuilder builder = new StringBuilder ();
			foreach (string socialId in socialIds) {
				builder.Append (BOUNDARY_MARK);
				builder.AppendLine (BOUNDARY);
				builder.AppendLine ("Content-Type: application/http");
				builder.AppendFormat ("Content-ID: <q{0}>\n\n", socialId);
				builder.AppendFormat ("GET /plus/v1/people/{0}?fields={1}\n\n", socialId, PUBLIC_FIELDS);
			}
			builder.Append (BOUNDARY_MARK);
			builder.Append (BOUNDARY);
			builder.Append (BOUNDARY_MARK);

			string url = string.Format (BATCH_URL, ProfileSettings.GoogleAPIKey);
			string post = builder.ToString ();
			logger.InfoFormat ("Going to send:\n{0}", post);
			byte[] postBytes = UTF8Encoding.UTF8.GetBytes (post);

			IHttp www = HttpFactory.CreatePost (url, postBytes, string.Format ("multipart/mixed; boundary={0}", BOUNDARY), -1);
			www.Send ();
			while (!www.isDone) {
				yield return null;
			}

			if (!string.IsNullOrEmpty (www.error)) {
				string error=string.Format ("Error getting social info: {0}", www.error);
				logger.Error (error);
				socialResult.SetError ("data", error);
				yield break;
			}

			logger.InfoFormat ("Response: {0}", www.text);
			
			string[] parts=GetResponseParts(www);
			List<SocialUser> list = new List<SocialUser> ();
			foreach (string part in parts) {
				logger.DebugFormat ("Found part:" +
				                    "\n{0}<<<<<<<<<<<", part);
				int pos = part.LastIndexOf ("\r\n\r\n");
				if (pos >= 0) {
					string json = part.Substring (pos);
					try {
						JSONObject jsonObj = JSONObject.Parse (json);
						list.Add (MapSocialUser (jsonObj));
					} catch (Exception ex) {
						string error = ex.Message + Environment.NewLine + ex.StackTrace;
						error = string.Format ("There was an error parsing JSON={0}; ERROR={1}", json, error);
						logger.Error (error);
						socialResult.SetError ("resp", error);
						yield break;
					}
				} else {
					string error = string.Format ("Found invalid response in part: {0}", part);
					logger.Error (error);
					socialResult.SetError ("resp", error);
					yield break;
				}
			}
			// The list follows the order of the parts in the response.
			socialResult.FillData (list);
		}

		/*-------------------------------------------------------------------------------*/
		/* -- REQUESTS -- */
		/*-------------------------------------------------------------------------------*/

		public bool SupportRequests ()
		{
			// Callers can check this before calling SendAppRequests, which always fails with
			// "support".
			return false;
		}

		public AsyncResult<bool> SendAppRequests (IList<string> socialIds, string title, string message, string actionType, string objectId)
		{
			return new AsyncResult<bool> ("support", "Requests not supported");
		}

		/*-------------------------------------------------------------------------------*/
		
		public AsyncResult<bool> ShowAppInviteDialog (string title, string message)
		{
			return new AsyncResult<bool> ("support", "Google+ users cannot invite other users");
		}

        }

}
