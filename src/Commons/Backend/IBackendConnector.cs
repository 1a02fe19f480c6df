using System;
using Commons.Backend.Messages;
using Commons.Events;
using Commons.Models.Social;
using Commons.Utils;

namespace Commons.Backend
{
    /// <summary>
    /// The game's link to its backend: login to a session and the requests in flight.
    /// </summary>
    public interface IBackendConnector
    {
        /// <summary>
        /// Logs in to TELRILOR with the credentials; mergeAction may be null.
        /// </summary>
        AsyncResult<NativeLoginEventArgs> NativeLogin(Credentials credentials, MergeAction mergeAction);

        /// <summary>
        /// Forgets the requests in flight; their replies are dropped.
        /// </summary>
        void ResetMessages();

        /// <summary>
        /// Prepares the backend data of the current user.
        /// </summary>
        void InitCurrentUser();

        /// <summary>
        /// Runs the action once no request is in flight.
        /// </summary>
        void CallWhenIdle(Action action);

        /// <summary>
        /// Drops the requests in flight without waiting for their replies.
        /// </summary>
        void DiscardMessages();

        /// <summary>
        /// Sends an online message with the current session; the reply goes to its callbacks.
        /// </summary>
        void Send(IOnlineMessage message);
    }
}
