using System.Collections.Generic;
using Calnorex.Commons.Models.Socials;
using Calnorex.Commons.Utils.Threading;

namespace Calnorex.Commons.Services.Socials
{
    /// <summary>
    /// Social service.
    /// </summary>
    public interface ISocialService
    {
        /// <summary>
        /// Finds the user ids of the chosen network.
        /// </summary>
        /// <returns>The user ids.</returns>
        /// <param name="socialNetwork">Social network.</param>
        IEnumerable<long> FindUsersIds(SocialNetwork socialNetwork);

        /// <summary>
        /// Gets the last credentials of the session.
        /// </summary>
        /// <returns>The credentials.</returns>
        Credentials GetCredentials();

        /// <summary>
        /// Gets the credentials of the user id.
        /// </summary>
        /// <returns>The credentials.</returns>
        /// <param name="userId">User identifier.</param>
        Credentials GetCredentials (long userId);

        /// <summary>
        /// Saves the credentials.
        /// </summary>
        /// <param name="userId">User identifier.</param>
        /// <param name="credentials">Credentials.</param>
        void SaveCredentials (long userId, Credentials credentials);

        /// <summary>
        /// Deletes the credentials.
        /// </summary>
        /// <param name="userId">User identifier.</param>
        void DeleteCredentials (long userId);


        /// <summary>
        /// Gets the social user.
        /// </summary>
        /// <returns>The social user.</returns>
        SocialUser GetSocialUser();

        /// <summary>
        /// Gets the social user.
        /// </summary>
        /// <returns>The social user.</returns>
        /// <param name="socialNetwork">Social network.</param>
        /// <param name="socialId">Social identifier.</param>
        SocialUser GetSocialUser(SocialNetwork socialNetwork, string socialId);

        /// <summary>
        /// Saves the social user.
        /// </summary>
        /// <param name="socialUser">Social user.</param>
        void SaveSocialUser(SocialUser socialUser);

        /// <summary>
        /// Determines whether this instance is network enabled for the specified socialNetwork.
        /// </summary>
        /// <returns><c>true</c> if this instance is network enabled for the specified socialNetwork; otherwise, <c>false</c>.</returns>
        /// <param name="socialNetwork">Social network.</param>
        bool IsNetworkEnabled(SocialNetwork socialNetwork);

        /// <summary>
        /// Login on the specified social network.
        /// </summary>
        /// <param name="socialNetwork">The social network.</param>
        /// <param name="forceDialog">If set to <c>true</c> force the dialog.</param>
        AsyncResult<SocialData> Login(SocialNetwork socialNetwork, bool forceDialog = false);

        /// <summary>
        /// Gets the social that corresponds to the informed TELRILOR ids.
        /// Returns: dictionary whose key is the userId and value the social network and socialId.
        /// </summary>
        /// <param name="telrilorIds">userIds</param>
        AsyncResult<Dictionary<long, Dictionary<SocialNetwork, string>>> GetSocialIds(IList<long> telrilorIds);

        /// <summary>
        /// Gets the telrilor ids of the supplied social ids.
        /// </summary>
        /// <returns>The TELRILOR ids.</returns>
        /// <param name="socialNetwork">Social network.</param>
        /// <param name="socialIds">Social ids.</param>
        AsyncResult<Dictionary<string, long>> GetTelrilorIds(SocialNetwork socialNetwork, IList<string> socialIds);

        /// <summary>
        /// Gets the pictures urls.
        /// </summary>
        /// <returns>The pictures urls.</returns>
        /// <param name="socialNetwork">Social network.</param>
        /// <param name="socialIds">Social IDs.</param>
        AsyncResult<Dictionary<string, string>> GetPicturesUrls(SocialNetwork socialNetwork, IList<string> socialIds);

        /// <summary>
        /// Gets the friends with app.
        /// </summary>
        /// <returns>The friends with app.</returns>
        AsyncResult<IList<SocialUser>> GetFriendsWithApp();

        /// <summary>
        /// Gets the friends without app.
        /// Some networks does not support it.
        /// </summary>
        /// <returns>The friends without app.</returns>
        AsyncResult<IList<SocialUser>> GetFriendsWithoutApp();


        /// <summary>
        /// Indicates that there is support to requests
        /// </summary>
        /// <returns><c>true</c>, if requests are supported, <c>false</c> otherwise.</returns>
        bool SupportRequests();

        /// <summary>
        /// Indicates that the network supports requests
        /// </summary>
        /// <returns><c>true</c>, if requests are supported, <c>false</c> otherwise.</returns>
        bool SupportRequests(SocialNetwork network);
            
        /// <summary>
        /// Send request to the specified social ids.
        /// </summary>
        /// <returns>The app requests.</returns>
        /// <param name="socialIds">Social ids.</param>
        /// <param name="title">Title.</param>
        /// <param name="message">Message.</param>
        /// <param name="actionType">Action type.</param>
        /// <param name="objectId">Object id.</param>
        AsyncResult<bool> SendAppRequests(IList<string> socialIds, string title, string message, string actionType, string objectId);

        /// <summary>
        /// Shows the app invite dialog.
        /// </summary>
        /// <returns>The app invite dialog status.</returns>
        /// <param name="title">Title.</param>
        /// <param name="message">Message.</param>
        AsyncResult<bool> ShowAppInviteDialog(string title, string message);
    }

}
