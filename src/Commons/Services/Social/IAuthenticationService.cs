using System.Collections.Generic;
using Commons.Models.Social;
using Commons.Models.Users;
using Commons.Utils;
using Commons.Backend;

namespace Commons.Services.Social
{
    /// <summary>
    /// Signs players in through social networks and gives access to their friends.
    /// </summary>
    public interface IAuthenticationService
    {
        event AuthenticationHandler AuthenticationDone;

        event UserChangedHandler UserChanged;

        event StartMergeUsersHandler StartMergeUsers;

        SocialNetwork CurrentSocialNetwork { get; }

        /// <summary>
        /// forceDialog shows the login dialog even when a session exists.
        /// </summary>
        AsyncResult<Credentials> Authenticate(SocialNetwork socialNetwork, bool forceDialog = false);

        /// <summary>
        /// mergeAction says how to resolve a clash with an existing user; it may be null.
        /// </summary>
        AsyncResult<Credentials> AuthenticateWithCredentials(Credentials credentials, MergeAction mergeAction = null);

        void ResetMessages();

        void InitCurrentUser();

        void Logout();

        List<SocialNetwork> GetEnabledSocialNetworks();

        /// <summary>
        /// Gets all available social networks
        /// </summary>
        /// <returns>List of the available social networks</returns>
        List<SocialNetwork> GetSocialNetworks();

        /// <summary>
        /// Service for one network; check its Enabled flag before use.
        /// </summary>
        ISocialService GetSocialNetworkService(SocialNetwork socialNetwork);

        /// <summary>
        /// Gets the current user.
        /// </summary>
        /// <returns>Current user, or null if there is no user.</returns>
        User GetCurrentUser();

        /// <summary>
        /// Disables the current user.
        /// </summary>
        // this method is intended to be used only by the end service (once disabled it allows new registrations with same social account)
        void DisableCurrentUser();

        Credentials GetCurrentCredentials();

        /// <summary>
        /// Gets a value indicating if the player has any friend of the application.
        /// </summary>
        /// <value><c>true</c> if has friend application; otherwise, <c>false</c>.</value>
        bool HasFriends { get; }

        bool SupportAppRequest { get; }

        /// <summary>
        /// Gets the friends of the application.
        /// </summary>
        AsyncResult<IList<TelrilorSocialUser>> GetFriends();

        /// <summary>
        /// Gets the invitable friends (not of the app).
        /// </summary>
        /// <returns>List of invitable users</returns>
        AsyncResult<IList<SocialUser>> GetInvitableFriends();

        /// <summary>
        /// Resolves social profiles for user ids.
        /// </summary>
        AsyncResult<TelrilorSocialUser> GetSocial(long telrilorId);

        /// <summary>
        /// forceAppUser returns only users of this app.
        /// </summary>
        AsyncResult<IList<TelrilorSocialUser>> GetSocial(IList<long> telrilorIds, bool forceAppUser = false);

        /// <summary>
        /// Invite targets non-app friends; Send and Ask target app friends.
        /// </summary>
        AsyncResult<bool> InviteFriends(IList<string> socialIds, SocialInvitation socialInvitation);

        AsyncResult<bool> SendToFriends(IList<string> socialIds, SocialInvitation socialInvitation);

        AsyncResult<bool> AskForFriends(IList<string> socialIds, SocialInvitation socialInvitation);
    }
}
