/*
 * Implements the shared social-service interface for Game Center with a mostly inert body. Every
 * capability flag except Enabled is false. Authentication, friend, user, picture and achievement
 * lookups each return an AsyncResult already set to the "GameCenter Not Supported" error. Init
 * only calls Authenticate and discards the result, so no login ever happens. Achieve accepts any
 * non-empty id and logs it, and ShowAchievementsUI opens Unity's built-in achievements view
 * through UnityEngine.Social.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Commons.Models.Social;
using Commons.Utils;
using Commons.Models.Users;
using UnityEngine.SocialPlatforms;

namespace Commons.Services.Social {
    public class GameCenterService : ISocialService {

        /// <summary>
        /// Authenticate returns a result that already holds an error, so ignoring it changes
        /// nothing and IsLoggedIn stays false.
        /// </summary>
        public void Init() {
            Authenticate(false);
        }

        public bool Enabled {
            get {
                return true;
            }
        }

        public Credentials Credentials {
            get;
            set;
        }

        public bool HasFriends {
            get {
                return false;
            }
        }

        public bool HasSocial {
            get {
                return false;
            }
        }

        public bool HasAnonymousSocial {
            get {
                return false;
            }
        }

        public SocialNetwork SocialNetwork {
            get {
                return SocialNetwork.GameCenter;
            }
        }

        public bool SupportAppRequest {
            get {
                return false;
            }
        }

        public bool HasAchievements {
            get { return false; }
        }

        #region login

        public AsyncResult<Credentials> Authenticate(bool forceDialog) {
            var res = new AsyncResult<Credentials>();
            res.SetError("GameCenter Not Supported");
            return res;
        }

        /// <summary>
        /// The given credentials are passed back unchanged inside a new result.
        /// </summary>
        public AsyncResult<Credentials> RefreshToken(Credentials credentials) {
            return new AsyncResult<Credentials>(credentials);
        }

        public bool IsLoggedIn() {
            return false;
        }

        public void Logout() {

        }

        #endregion

        /// <summary>
        /// Returns true for any non-empty id after logging it. It makes no call to
        /// UnityEngine.Social, so true only means the id was accepted. Null or empty ids give false
        /// with no log.
        /// </summary>
        public bool Achieve(Credentials credentials, string achievementId, bool silent) {
            if (string.IsNullOrEmpty(achievementId)) {
                return false;
            }
            Debug.LogFormat("Achieve {0}", achievementId);
            return true;
        }

        /// <summary>
        /// Calls Unity's Social API directly, regardless of IsLoggedIn, which is always false here.
        /// </summary>
        public void ShowAchievementsUI() {
            UnityEngine.Social.ShowAchievementsUI();
        }

        public AsyncResult<IList<IAchievement>> GetAchievements(Credentials credentials) {
            var res = new AsyncResult<IList<IAchievement>>();
            res.SetError("GameCenter Not Supported");
            return res;
        }

        public AsyncResult<IList<SocialUser>> GetFriends(Credentials credentials, int timeout = 0) {
            return AsyncResultHelper.CreateError<IList<SocialUser>>("GameCenter Not Supported");
        }

        public AsyncResult<IList<SocialUser>> GetInvitableFriends(Credentials credentials, int timeout = 0) {
            return AsyncResultHelper.CreateError<IList<SocialUser>>("GameCenter Not Supported");
        }

        public AsyncResult<IList<SocialUser>> GetSocial(IList<string> socialIds, int timeout = 0) {
            return AsyncResultHelper.CreateError<IList<SocialUser>>("GameCenter Not Supported");
        }

        public AsyncResult<string> GetPictureOf(string socialId) {
            return AsyncResultHelper.CreateError<string>("GameCenter Not Supported");
        }

        /// <summary>
        /// SupportAppRequest is false; a caller that sends anyway gets the error in its callback.
        /// </summary>
        public void AppRequest(string message, string[] to = null, string filters = "", string[] excludeIds = null,
            int? maxRecipients = null, string data = "", string title = "", string actionType = null,
            string objectId = null, System.Action<object, string> callback = null) {
            // With no callback the call does nothing at all.
            if (callback != null) {
                callback(null, "GameCenter Not Supported");
            }
        }
    }

}
