using System.Collections.Generic;
using Calnorex.Commons.Models.Socials;
using Calnorex.Commons.Utils.Threading;

namespace Calnorex.Commons.Services.Socials.Adapters
{

    /// <summary>
    /// One social network behind ISocialService. After Login, each call takes the Credentials to
    /// use as a parameter rather than reading them from the adapter. SupportRequests takes no
    /// network, because the adapter is itself the network. GetFriendsWithoutApp is one that some
    /// networks do not support. GetSocial's timeout defaults to 0, and what 0 means is left to each
    /// implementation.
    /// </summary>
    public interface ISocialAdapter
    {
        /// <summary>
        /// Gets a value indicating whether this instance is enabled.
        /// </summary>
        /// <value><c>true</c> if this instance is enabled; otherwise, <c>false</c>.</value>
        bool IsEnabled{ get; }

        /// <summary>
        /// Login the specified forceDialog.
        /// </summary>
        /// <param name="forceDialog">If set to <c>true</c> force dialog.</param>
        AsyncResult<SocialData> Login(bool forceDialog);

        /// <summary>
        /// Gets the pictures urls.
        /// </summary>
        /// <returns>The pictures urls.</returns>
        /// <param name="credentials">Credentials.</param>
        /// <param name="socialIds">Social ids.</param>
        AsyncResult<Dictionary<string,string>> GetPicturesUrls(Credentials credentials, IList<string> socialIds);

        /// <summary>
        /// Gets the social.
        /// </summary>
        /// <returns>The social.</returns>
        /// <param name="credentials">Credentials.</param>
        /// <param name="socialIds">Social ids.</param>
        AsyncResult<IList<SocialUser>> GetSocial(Credentials credentials, IList<string> socialIds, int timeout = 0);

        /// <summary>
        /// Gets the friends with app.
        /// </summary>
        /// <returns>The friends with app.</returns>
        /// <param name="credentials">Credentials.</param>
        AsyncResult<IList<SocialUser>> GetFriendsWithApp(Credentials credentials);

        /// <summary>
        /// Gets the friends without app.
        /// </summary>
        /// <returns>The friends without app.</returns>
        /// <param name="credentials">Credentials.</param>
        AsyncResult<IList<SocialUser>> GetFriendsWithoutApp(Credentials credentials);

        /// <summary>
        /// Indicates that the social network supports requests.
        /// </summary>
        /// <returns><c>true</c>, if requests are supported, <c>false</c> otherwise.</returns>
        bool SupportRequests();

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
