/*
 * Social network contract, identified by its SocialNetwork value. Capability flags such as
 * Enabled, HasFriends, HasSocial, HasAnonymousSocial, SupportAppRequest and HasAchievements sit
 * beside the operations they describe. The operations authenticate, refresh a token, log out,
 * fetch friends, look up users or pictures by social id, send app requests and handle
 * achievements. Lookups and credentials are returned as AsyncResult values.
 */
using Commons.Models.Social;
using Commons.Models.Users;
using Commons.Utils;
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace Commons.Services.Social
{
    public interface ISocialService
    {
        bool Enabled { get; }

        bool HasFriends { get; }

        /// <summary>
        /// timeout defaults to 0 here and in the other user lookups.
        /// </summary>
        AsyncResult<IList<SocialUser>> GetFriends(Credentials credentials, int timeout = 0);

        AsyncResult<IList<SocialUser>> GetInvitableFriends(Credentials credentials, int timeout = 0);

        bool HasSocial { get; }

        bool HasAnonymousSocial { get; }

        AsyncResult<IList<SocialUser>> GetSocial(IList<string> socialIds, int timeout = 0);

        AsyncResult<string> GetPictureOf(string socialId);

        SocialNetwork SocialNetwork { get; }

        AsyncResult<Credentials> Authenticate(bool forceDialog);

        void Logout();

        AsyncResult<Credentials> RefreshToken(Credentials credentials);

        bool IsLoggedIn();

        bool SupportAppRequest { get; }

        /// <summary>
        /// Only message is required. Arrays, maxRecipients, actionType, objectId and callback
        /// default to null and the other strings to empty. When a callback is given, it receives an
        /// object and a string.
        /// </summary>
        void AppRequest(
            string message,
            string[] to = null,
            string filters = "",
            string[] excludeIds = null,
            int? maxRecipients = null,
            string data = "",
            string title = "",
            string actionType = null,
            string objectId = null,
            Action<object, string> callback = null
        );

        bool HasAchievements { get; }

        bool Achieve(Credentials credentials, string achievementId, bool silent);

        void ShowAchievementsUI();

        AsyncResult<IList<IAchievement>> GetAchievements(Credentials credentials);
    }
}
