/*
 * Provides the Android Google Plus client over a Java plugin object, plus a plain person record
 * used in login credentials. GooglePlusAndroid subscribes to the static GooglePlusEventManager
 * events when constructed and starts each request by calling a Java method. It hands the caller an
 * AsyncResult that the matching event later fills or fails. One pending result per request kind is
 * kept in a field. A new request fails the old one, and each callback completes the current one
 * and clears the field. Init must run first, and Dispose detaches the handlers.
 */
using Commons.Models.Users;
using Commons.Utils;
using System.Collections.Generic;
using UnityEngine;

namespace SocialNetworking {
    /// <summary>
    /// Plain holder for profile data; loginSuccess fills Id, Birthday, Name and Gender, while the
    /// three-argument constructor sets only Id, Gender and Birthday.
    /// </summary>
    public class GooglePlusPerson {

        public GooglePlusPerson() {}

        public GooglePlusPerson(string id ,Gender gender ,string birthday) {
            Id = id;
            Gender = gender;
            Birthday = birthday;
        }

        public string Id { get; set; }

        public Gender Gender { get; set; }

        public string Birthday { get; set; }

        public string Name { get; set; }

        public string PictureUrl { get; set; }

        public override string ToString() {
            // Name and PictureUrl are left out of the text form.
            return string.Format("[GooglePlusPerson: Id={0}, Gender={1}, Birthday={2}]", Id, Gender, Birthday);
        }
    }

    /// <summary>
    /// Each instance adds its own handlers to the static events, so with several live instances
    /// every one of them reacts to each callback and completes whatever result it has pending.
    /// </summary>
    public class GooglePlusAndroid : System.IDisposable, IGooglePlusClient {

        /// <summary>
        /// Java-side client; it stays null until Init succeeds, and every call into Java below is
        /// guarded by a null check on it.
        /// </summary>
        private AndroidJavaObject _googlePlusClient;

        /// <summary>
        /// The four result fields each hold the one request of that kind still awaiting a callback,
        /// or null when none is pending.
        /// </summary>
        private AsyncResult<GooglePlusCredentials> loginResult;

        private AsyncResult<IList<SocialUser>> friendsResult;

        private AsyncResult<IList<SocialUser>> invitableFriendsResult;

        private AsyncResult<string> refreshResult;

        /// <summary>
        /// Subscribes all nine handlers at construction, before Init, so a callback arriving at any
        /// later time finds a handler. Dispose must be called to undo this, because the static
        /// events keep this instance reachable.
        /// </summary>
        public GooglePlusAndroid() {

            GooglePlusEventManager.LoginSucceded += OnLoginSucceded;
            GooglePlusEventManager.LoginFailed += OnLoginFailed;
            GooglePlusEventManager.LoginFailedTemporarily += OnLoginFailedTemporarily;
            GooglePlusEventManager.RefreshSucceded += OnRefreshSucceded;
            GooglePlusEventManager.RefreshFailed += OnRefreshFailed;
            GooglePlusEventManager.FriendsLoaded += OnFriendsLoaded;
            GooglePlusEventManager.FriendsFailed += OnFriendsFailed;
            GooglePlusEventManager.InvitableFriendsLoaded += OnInvitableFriendsLoaded;
            GooglePlusEventManager.InvitableFriendsFailed += OnInvitableFriendsFailed;
        }

        /// <summary>
        /// Removes exactly the handlers added in the constructor; delegate removal matches both
        /// target and method, so other instances stay subscribed.
        /// </summary>
        protected void RemoveEventListeners() {

            GooglePlusEventManager.LoginSucceded -= OnLoginSucceded;
            GooglePlusEventManager.LoginFailed -= OnLoginFailed;
            GooglePlusEventManager.LoginFailedTemporarily -= OnLoginFailedTemporarily;
            GooglePlusEventManager.RefreshSucceded -= OnRefreshSucceded;
            GooglePlusEventManager.RefreshFailed -= OnRefreshFailed;
            GooglePlusEventManager.FriendsLoaded -= OnFriendsLoaded;
            GooglePlusEventManager.FriendsFailed -= OnFriendsFailed;
            GooglePlusEventManager.InvitableFriendsLoaded -= OnInvitableFriendsLoaded;
            GooglePlusEventManager.InvitableFriendsFailed -= OnInvitableFriendsFailed;
        }

        /// <summary>
        /// Outside Android, or when the thread cannot attach to the JVM, this returns without a
        /// client. Login, RefreshToken, GetFriends and GetInvitableFriends then return an error
        /// result, Logout only logs, IsLoggedIn answers false and the other calls do nothing.
        /// </summary>
        public void Init(string[] scopes) {
            if (Application.platform != RuntimePlatform.Android) {
                Debug.Log("Ignoring Init() because it is not Android platform");
                return;
            }

            // AttachCurrentThread returns 0 on success; any other code leaves the client null, so
            // later calls take their not-initialized branches.
            int result = AndroidJNI.AttachCurrentThread();
            if (result != 0) {
                Debug.Log("AndroidJNI attach error: " + result);
                return;
            }

            using (AndroidJavaClass googlePlusClassHelper =
                    new AndroidJavaClass("com.calnorex.unity3d.plugins.socialnetworking.googleplus.GooglePlusClient")) {
                // The helper class handle is released by the using block, while the instance
                // returned by the static getInstance is kept in the field and given the scopes
                // through init.
                _googlePlusClient = googlePlusClassHelper.CallStatic<AndroidJavaObject>("getInstance");

                _googlePlusClient.Call("init", scopes);
            }
        }

        /// <summary>
        /// Both flags are constant true, whether or not Init succeeded.
        /// </summary>
        public bool Enabled { get { return true; } }

        public bool NativeFriends { get { return true; } }

        public AsyncResult<GooglePlusCredentials> Login(bool forceDialog) {
            if (_googlePlusClient == null) {
                return AsyncResultHelper.CreateError<GooglePlusCredentials>
                        ("Login: Client not initialized");
            }

            // A second login while one is pending fails the earlier result, so its waiter is not
            // left hanging. Callbacks carry no request identity, so a late reply to the earlier
            // request completes this new one instead.
            if (loginResult != null) {
                loginResult.SetError("Cancel previous login");
            }

            // The local copy is what gets returned, so the caller keeps this request's result even
            // after a callback clears the field or a later call replaces it.
            AsyncResult<GooglePlusCredentials> resultRefence = loginResult =
                    new AsyncResult<GooglePlusCredentials>();

            Debug.Log("Trying to log in to Google Plus...");

            _googlePlusClient.Call("login", forceDialog);

            return resultRefence;
        }

        public AsyncResult<string> RefreshToken(string accountName) {
            if (_googlePlusClient == null) {
                return AsyncResultHelper.CreateError<string>
                        ("RefreshToken: Client not initialized");
            }

            // Same replace-and-fail rule as Login, with the token string as the eventual result.
            if (refreshResult != null) {
                refreshResult.SetError("Cancel previous refresh");
            }

            AsyncResult<string> resultRefence = refreshResult =
                    new AsyncResult<string>();

            Debug.LogFormat("Trying to refresh token for {0}...", accountName);

            _googlePlusClient.Call("refreshToken", accountName);

            return resultRefence;
        }

        public bool IsLoggedIn() {
            // Short-circuits to false without touching Java when Init did not create the client.
            return _googlePlusClient != null && _googlePlusClient.Call<bool>("isLoggedIn");
        }

        public void Logout() {
            if (_googlePlusClient != null) {
                Debug.Log("Trying to log out in Google Plus...");

                _googlePlusClient.Call("logout");
            } else {
                Debug.Log("Log out skipped because client not initialized");
            }
        }

        public AsyncResult<IList<SocialUser>> GetFriends() {
            if (_googlePlusClient == null) {
                return AsyncResultHelper.CreateError<IList<SocialUser>>
                        ("Login: Client not initialized");
            }

            // Friends and invitable friends keep separate pending results, so one request does not
            // cancel the other.
            if (friendsResult != null) {
                friendsResult.SetError("Cancel previous get friends");
            }

            AsyncResult<IList<SocialUser>> resultRefence = friendsResult =
                    new AsyncResult<IList<SocialUser>>();

            Debug.Log("Trying to get friends to Google Plus...");

            _googlePlusClient.Call("getFriends");

            return resultRefence;
        }

        public AsyncResult<IList<SocialUser>> GetInvitableFriends() {
            if (_googlePlusClient == null) {
                return AsyncResultHelper.CreateError<IList<SocialUser>>
                        ("Login: Client not initialized");
            }

            if (invitableFriendsResult != null) {
                invitableFriendsResult.SetError("Cancel previous get invitable friends");
            }

            AsyncResult<IList<SocialUser>> resultRefence = invitableFriendsResult =
                new AsyncResult<IList<SocialUser>>();

            Debug.Log("Trying to get invitable friends to Google Plus...");

            _googlePlusClient.Call("getInvitableFriends");

            return resultRefence;
        }

        /// <summary>
        /// These three calls return nothing and silently do nothing when the client is missing.
        /// </summary>
        public void ShowAchievementsUI() {
            if (_googlePlusClient == null) {
                return;
            }
            _googlePlusClient.Call("showAchievementsUI");
        }

        public void Achieve(string achievementId) {
            if (_googlePlusClient == null) {
                return;
            }
            _googlePlusClient.Call("achieve", achievementId);
        }

        public void Share(string message, string url, string[] ids) {
            if (_googlePlusClient == null) {
                return;
            }
            _googlePlusClient.Call("share", message, url, ids);
        }

        /// <summary>
        /// A reply with nothing pending, such as a second callback for one request, is logged and
        /// dropped. Otherwise the result is filled and the field cleared, so the next request
        /// starts without a cancel.
        /// </summary>
        protected void OnLoginSucceded(GooglePlusCredentials credentials) {
            if (loginResult == null) {
                Debug.LogErrorFormat("GooglePlus: OnLoginSucceded without pending loginResult");
                return;
            }

            loginResult.FillData(credentials);
            loginResult = null;
        }

        protected void OnLoginFailed(string message) {
            if (loginResult == null) {
                Debug.LogErrorFormat("GooglePlus: OnLoginFailed without pending loginResult. {0}", message);
                return;
            }

            loginResult.SetError(message);
            loginResult = null;
        }

        /// <summary>
        /// A temporary failure ends the pending login with an error just like a final one; only the
        /// event it arrived through differs.
        /// </summary>
        protected void OnLoginFailedTemporarily(string message) {
            if (loginResult == null) {
                Debug.LogErrorFormat("GooglePlus: OnLoginFailedTemporarily without pending loginResult. {0}", message);
                return;
            }

            loginResult.SetError(message);
            loginResult = null;
        }

        /// <summary>
        /// The refresh and friend handlers follow the same check, complete and clear pattern as the
        /// login ones.
        /// </summary>
        protected void OnRefreshSucceded(string token) {
            if (refreshResult == null) {
                Debug.LogErrorFormat("GooglePlus: OnRefreshSucceded without pending refreshResult.");
                return;
            }

            refreshResult.FillData(token);
            refreshResult = null;
        }

        protected void OnRefreshFailed(string message) {
            if (refreshResult == null) {
                Debug.LogErrorFormat("GooglePlus: OnRefreshFailed without pending refreshResult. {0}", message);
                return;
            }

            refreshResult.SetError(message);
            refreshResult = null;
        }

        protected void OnFriendsLoaded(IList<SocialUser> friends) {
            if (friendsResult == null) {
                Debug.LogErrorFormat("GooglePlus: OnFriendsLoaded without pending loginResult.");
                return;
            }

            friendsResult.FillData(friends);
            friendsResult = null;
        }

        protected void OnFriendsFailed(string message) {
            if (friendsResult == null) {
                Debug.LogErrorFormat("GooglePlus: OnFriendsFailed without pending loginResult. {0}", message);
                return;
            }

            friendsResult.SetError(message);
            friendsResult = null;
        }

        protected void OnInvitableFriendsLoaded(IList<SocialUser> friends) {
            if (invitableFriendsResult == null) {
                Debug.LogErrorFormat("GooglePlus: OnInvitableFriendsLoaded without pending loginResult.");
                return;
            }

            invitableFriendsResult.FillData(friends);
            invitableFriendsResult = null;
        }

        protected void OnInvitableFriendsFailed(string message) {
            if (invitableFriendsResult == null) {
                Debug.LogErrorFormat("GooglePlus: OnInvitableFriendsFailed without pending loginResult. {0}", message);
                return;
            }

            invitableFriendsResult.SetError(message);
            invitableFriendsResult = null;
        }

        /// <summary>
        /// Only detaches the event handlers; pending results are not completed and the Java client
        /// field is left set.
        /// </summary>
        public void Dispose() {
            RemoveEventListeners();
        }
    }
}
