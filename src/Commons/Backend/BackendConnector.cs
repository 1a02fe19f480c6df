using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Commons.Backend.Messages;
using Commons.Backend.Rest;
using Commons.Daos.Backend;
using Commons.Daos.Users;
using Commons.Events;
using Commons.Models.Flags;
using Commons.Models.Settings;
using Commons.Models.Social;
using Commons.Models.Users;
using Commons.Preferences;
using Commons.Services.Referrer;
using Commons.Services.Unity;
using Commons.Utils;

namespace Commons.Backend
{
    /// <summary>
    /// Logs in to TELRILOR: posts the LoginRequest as JSON to GameSettings.LoginUrl and reads the
    /// LoginResponse. Error code OtherAccountCode means the credentials belong to another account;
    /// its message is then the merge data.
    /// </summary>
    public class BackendConnector : IBackendConnector
    {
        public const int OtherAccountCode = 409;

        public ICoroutineRunner CoroutineRunner;
        public ISessionDao SessionDao;
        public IUserDao UserDao;
        /// <summary>
        /// Its referrer data (campaign and platform) is sent as the tracking parameters, read again
        /// at each login.
        /// </summary>
        public IReferrerService ReferrerService;

        private readonly List<Http> requests = new List<Http>();
        private readonly List<Action> idleActions = new List<Action>();

        public AsyncResult<NativeLoginEventArgs> NativeLogin(Credentials credentials, MergeAction mergeAction)
        {
            var result = new AsyncResult<NativeLoginEventArgs>();
            LoginRequest request = new LoginRequest(credentials, mergeAction, ReferrerService.GetReferrerTrackingData());
            // The request does not name the network of the token, so it is added here.
            JSONObject json = new JSONObject()
                .Add("auth", request.AuthJSON)
                .Add("network", credentials.Network.Name)
                .Add("device", request.DeviceJSON)
                .Add("data", request.DataJSON)
                .Add("tracking", request.TrackingJSON);
            if (request.LoginActionJSON != null)
            {
                json.Add("login_action", request.LoginActionJSON);
            }
            Debug.LogFormat("Login request: {0}", request);
            Http http = new HttpPost(GameSettings.LoginUrl, Encoding.UTF8.GetBytes(json.ToString()), "application/json; charset=UTF-8");
            requests.Add(http);
            http.Send();
            CoroutineRunner.Execute(WaitLogin(http, credentials, result));
            return result;
        }

        private IEnumerator WaitLogin(Http http, Credentials credentials, AsyncResult<NativeLoginEventArgs> result)
        {
            while (!http.isDone)
            {
                yield return null;
            }
            if (!requests.Remove(http))
            {
                result.SetError("Login discarded");
            }
            else if (!string.IsNullOrEmpty(http.error))
            {
                result.SetError("Login error: {0}", http.error);
            }
            else
            {
                Debug.LogFormat("Login response: {0}", http.text);
                JSONObject json = JSONObject.Parse(http.text);
                if (json == null)
                {
                    result.SetError("Login response is not JSON: {0}", http.text);
                }
                else
                {
                    LoginResponse response = new LoginResponse(json);
                    result.FillData(new NativeLoginEventArgs(credentials, response, !response.Success && response.ErrorCode == OtherAccountCode));
                }
            }
            if (requests.Count == 0)
            {
                List<Action> actions = new List<Action>(idleActions);
                idleActions.Clear();
                foreach (Action action in actions)
                {
                    action();
                }
            }
        }

        public void ResetMessages()
        {
            DiscardMessages();
        }

        /// <summary>
        /// Makes sure the current user has a row, built from its session, so GetCurrentUser finds it.
        /// </summary>
        public void InitCurrentUser()
        {
            int userId = (int) GamePrefs.UserId;
            Session session = SessionDao.Get();
            if (session != null && UserDao.Get(userId) == null)
            {
                UserDao.Insert(new User(userId, session.TelrilorId, new FlagSet(0), new FlagSet(0), 0));
            }
        }

        public void CallWhenIdle(Action action)
        {
            if (requests.Count == 0)
            {
                action();
            }
            else
            {
                idleActions.Add(action);
            }
        }

        /// <summary>
        /// Posts the message's JSON with the session token to GameSettings.OnlineUrl. A reply
        /// with hadError goes to OnServerError with its error code; no reply or one that is not
        /// JSON goes to OnConnectionError.
        /// </summary>
        public void Send(IOnlineMessage message)
        {
            Session session = SessionDao.Get();
            JSONObject json = message.ToJSON().Add("session", session != null ? session.Token : null);
            Http http = new HttpPost(GameSettings.OnlineUrl, Encoding.UTF8.GetBytes(json.ToString()), "application/json; charset=UTF-8");
            requests.Add(http);
            http.Send();
            CoroutineRunner.Execute(WaitOnline(http, message));
        }

        private IEnumerator WaitOnline(Http http, IOnlineMessage message)
        {
            while (!http.isDone)
            {
                yield return null;
            }
            if (requests.Remove(http))
            {
                JSONObject reply = string.IsNullOrEmpty(http.error) ? JSONObject.Parse(http.text) : null;
                if (reply == null)
                {
                    message.OnConnectionError();
                }
                else if (reply.GetBoolean("hadError"))
                {
                    message.OnServerError(reply.GetObject("error").GetString("code"));
                }
                else
                {
                    message.OnSuccess(reply);
                }
            }
            if (requests.Count == 0)
            {
                List<Action> actions = new List<Action>(idleActions);
                idleActions.Clear();
                actions.ForEach(action => action());
            }
        }

        public void DiscardMessages()
        {
            requests.Clear();
        }
    }
}
