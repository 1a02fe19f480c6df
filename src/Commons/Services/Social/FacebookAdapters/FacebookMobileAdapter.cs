/*
 * Wraps the Prime31 Facebook plugin behind IFacebookAdapter, turning the global FacebookManager
 * events into AsyncResult objects that callers wait on. Login and GraphRequest each keep at most
 * one open result in a field: starting a new call fails the old one, and the event handlers
 * complete the current one and clear the field. Init must run before any call so the handlers are
 * subscribed, and Dispose removes the same handlers. When write scopes are configured, a
 * successful login first goes through a publish reauthorization, and the login result is filled
 * only when that step ends. ShowDialog keeps one callback that both dialog events report to.
 */
using System.Collections.Generic;

using Prime31;

using UnityEngine;

using Commons.Models.Settings;
using Commons.Preferences;
using Commons.Utils;

namespace Commons.Services.Social.FacebookAdapters
{
	public class FacebookMobileAdapter : System.IDisposable, IFacebookAdapter
	{
		/// <summary>
		/// Set by each ShowDialog call, so only the handler of the latest dialog hears the dialog
		/// events; it is never cleared.
		/// </summary>
		protected System.Action<object, string> showDialogCallback;
		/// <summary>
		/// The login waiting for a session event; null means any login, failure or reauthorization
		/// event that arrives is logged and ignored.
		/// </summary>
		protected AsyncResult<string> pendingLogin;
		protected AsyncResult<object> pendingGraph;
		// Answers still due for graph requests that a newer one cancelled; they come in order.
		protected int cancelledGraphs;

		/// <summary>
		/// True from asking for publish permissions until the reauthorization succeeds or fails;
		/// while set, a further sessionOpened event is ignored.
		/// </summary>
		protected bool pendingReauthorization;

		public FacebookMobileAdapter()
		{
		}

		/// <summary>
		/// Reads the token held by the plugin; the setter discards the value, so callers cannot
		/// replace the token through this adapter.
		/// </summary>
		public virtual string AccessToken
		{
			get
			{
				return Facebook.instance.accessToken;
			}
			set
			{
			}
		}

		/// <summary>
		/// Subscribes every handler that Dispose removes, so calling Init twice without Dispose in
		/// between would deliver each event twice.
		/// </summary>
		public virtual void Init()
		{
			FacebookAndroid.init(true);

			FacebookManager.sessionOpenedEvent += OnSessionOpened;
			FacebookManager.reauthorizationSucceededEvent += OnReauthorization;
			FacebookManager.loginFailedEvent += OnLoginFailed;

			FacebookManager.reauthorizationFailedEvent += OnReauthorizationFailed;

			FacebookManager.dialogCompletedWithUrlEvent += OnDialogCompleted;
			FacebookManager.dialogFailedEvent += OnDialogFailed;

			FacebookManager.graphRequestCompletedEvent += OnGraphCompleted;
			FacebookManager.graphRequestFailedEvent += OnGraphFailed;

			FacebookAndroid.setAppVersion(GameSettings.FullVersion);

			// In test builds, request debugging is turned on and, on Android only, the Java SDK is
			// asked to log its requests.
			if(GamePrefs.Test)
			{
				Facebook.instance.debugRequests = true;
				if (Application.platform == RuntimePlatform.Android)
				{
					using (AndroidJavaClass settings = new AndroidJavaClass("com.facebook.Settings"))
					{
						settings.CallStatic("setIsLoggingEnabled", true);
						using(AndroidJavaClass loggingBehaviour = new AndroidJavaClass("com.facebook.LoggingBehavior"))
						{
							AndroidJavaObject requestsBehavior = loggingBehaviour.GetStatic<AndroidJavaObject>("REQUESTS");
							settings.CallStatic("addLoggingBehavior", requestsBehavior);
						}
					}
				}
			}
		}

		/// <summary>
		/// A previous login still open is failed before the new one starts, so the caller of the
		/// old login always gets an answer.
		/// </summary>
		public virtual AsyncResult<string> Login(bool forceDialog)
		{
			if(pendingLogin != null)
			{
				pendingLogin.SetError("Login cancelled because new login");
			}
			AsyncResult<string> result = new AsyncResult<string>();
			pendingLogin = result;
			DoLogin(forceDialog);
			return result;
		}

		protected virtual void DoLogin(bool forceDialog)
		{
            Debug.LogFormat("FacebookMobileAdapter.DoLogin(forceDialog: {0})", forceDialog);

			FacebookAndroid.setSessionLoginBehavior(forceDialog ? FacebookSessionLoginBehavior.ForceDialogOnly : FacebookSessionLoginBehavior.SSOWithFallback);

			// GameSettings.FBScope is a comma separated list; "a,b" becomes two read permissions.
			string[] permissions = GameSettings.FBScope.Split(new char[] { ',' });
			FacebookAndroid.loginWithReadPermissions(permissions);
		}

		public virtual bool IsSessionValid()
		{
			return FacebookAndroid.isSessionValid();
		}

		public virtual void Logout()
		{
			FacebookAndroid.logout();
		}

		public virtual void ShowDialog(string dialogType, Dictionary<string, string> parameters, System.Action<object, string> completionHandler)
		{
			showDialogCallback = completionHandler;
			FacebookAndroid.showDialog(dialogType, parameters);
		}

		/// <summary>
		/// Example: request A is open and request B starts; A fails at once and cancelledGraphs
		/// becomes 1. The next answer is taken to be A's and dropped, bringing the counter back to
		/// 0, and the answer after that fills B.
		/// </summary>
		public AsyncResult<object> GraphRequest(string path, string httpVerb, Dictionary<string, object> parameters = null)
		{
			if(pendingGraph != null)
			{
				pendingGraph.SetError("Graph Request cancelled because new request");
				cancelledGraphs++;
			}
            Debug.LogFormat("Graph request {0}", path);
			AsyncResult<object> result = new AsyncResult<object>();
			pendingGraph = result;
			DoGraphRequest(path, httpVerb, parameters);
			return result;
		}

		protected virtual void DoGraphRequest(string path, string httpVerb, Dictionary<string, object> parameters = null)
		{
			// A null parameter map is swapped for an empty one before it is passed on to the
			// plugin.
			parameters = parameters == null ? new Dictionary<string, object>() : parameters;
			FacebookAndroid.graphRequest(path, httpVerb, parameters);
		}

		public void Dispose()
		{
			FacebookManager.sessionOpenedEvent -= OnSessionOpened;
			FacebookManager.reauthorizationSucceededEvent -= OnReauthorization;
			FacebookManager.loginFailedEvent -= OnLoginFailed;

			FacebookManager.reauthorizationFailedEvent -= OnReauthorizationFailed;

			FacebookManager.dialogCompletedWithUrlEvent -= OnDialogCompleted;
			FacebookManager.dialogFailedEvent -= OnDialogFailed;

			FacebookManager.graphRequestCompletedEvent -= OnGraphCompleted;
			FacebookManager.graphRequestFailedEvent -= OnGraphFailed;
		}

		/// <summary>
		/// Any configured write scope sends the login through reauthorization; the result is filled
		/// later by OnReauthorization or OnReauthorizationFailed, not here.
		/// </summary>
		protected virtual void OnSessionOpened()
		{
			if(pendingReauthorization)
			{
				Debug.LogWarning("Ignoring FacebookMobileAdapter.OnSessionOpened event because reauthorization is in progress");
				return;
			}
			if(pendingLogin == null)
			{
				Debug.LogWarning("Ignoring FacebookMobileAdapter.OnSessionOpened event because login was quiet");
				return;
			}

			Debug.LogFormat("FacebookMobileAdapter.OnSessionOpened");

			if(!string.IsNullOrEmpty(GameSettings.FBScopeWrite))
			{
				string[] permissions = GameSettings.FBScopeWrite.Split(new char[] { ',' });
				if(permissions.Length > 0)
				{
					Debug.LogFormat("FacebookMobileAdapter. Going to reauthorize with write permissions");
					pendingReauthorization = true;
					Prime31.FacebookAndroid.reauthorizeWithPublishPermissions(permissions, Prime31.FacebookSessionDefaultAudience.Friends);
					return;
				}
			}
			// Clearing the field afterwards makes later session events count as quiet.
			pendingLogin.FillData(AccessToken);
			pendingLogin = null;
		}

		/// <summary>
		/// On the blocked session answer it retries at once with the dialog forced and keeps
		/// pendingLogin open; any other failure, or an answer that cannot be parsed, fails the
		/// login with the SDK message.
		/// </summary>
		protected void OnLoginFailed(P31Error error)
		{
			Debug.LogErrorFormat("FacebookMobileAdapter.OnLoginFailed {0} - {1}", error.code, error.message);

			if(pendingLogin == null)
			{
				Debug.LogWarning("Ignoring FacebookMobileAdapter.OnLoginFailed event because login was quiet");
				return;
			}

			Dictionary<string, object> userInfo = error.userInfo;
			Debug.LogFormat("error.userInfo: {0}", userInfo.toJson());

			// The nested casts throw if the answer has another shape; the catch then logs and
			// falls through to a normal failure.
			if(userInfo != null && userInfo.ContainsKey("com.facebook.sdk:ParsedJSONResponseKey"))
			{
				// In some cases, OnLoginFailed returns message saying valid session is blocked and retry is needed.
				// The body of the message has enough error info to retry.
				// "expired access token", subcode 420006, major code 190
				// https://developers.facebook.com/docs/reference/api/errors/#expiredtoken
				// Blocked error code 65001
				// https://developers
				// .facebook.com/bugs/334215746714522
				// converting {com.facebook.sdk:ParsedJSONResponseKey={body={error={message=Session temporarily blocked. 
				// Recheck your login state, code=190, error_subcode=65001, type=OAuthException}}, code=200, headers=({
				// "Content-Type" = "text/javascript; charset=UTF-8";})}} to type C#

				try
				{
					Dictionary<string, object> userData = (Dictionary<string, object>)userInfo["com.facebook.sdk:ParsedJSONResponseKey"];
					Dictionary<string, object> body = (Dictionary<string, object>)userData["body"];
					Dictionary<string, object> errorData = (Dictionary<string, object>)body["error"];
					int code = System.Convert.ToInt32(errorData["code"]);
					int subCode = System.Convert.ToInt32(errorData["error_subcode"]);
					if(code == 190 && subCode == 65001)
					{
						// Re-login forcing dialog because of blocked error
						DoLogin(true);
						return;
					}
				}
				catch (System.Exception ex)
				{
					Debug.LogErrorFormat("Cannot parse error: {0}", ex.Message);
				}
			}

			// Clearing the field afterwards makes later login events count as quiet.
			pendingLogin.SetError(error.message);
			pendingLogin = null;
		}

		/// <summary>
		/// Clears the reauthorization flag first, so it is reset even when no login is waiting.
		/// </summary>
		protected void OnReauthorization()
		{
			pendingReauthorization = false;
			if(pendingLogin == null)
			{
				Debug.LogWarning("Ignoring FacebookMobileAdapter.OnReauthorization event because login was quiet");
				return;
			}
			Debug.LogFormat("FacebookMobileAdapter.OnReauthorization");
			pendingLogin.FillData(AccessToken);
			pendingLogin = null;
		}

		protected void OnReauthorizationFailed(P31Error error)
		{
			pendingReauthorization = false;
			if(pendingLogin == null)
			{
				Debug.LogWarning("Ignoring FacebookMobileAdapter.OnReauthorizationFailed event because login was quiet");
				return;
			}
			Debug.LogFormat("FacebookMobileAdapter.OnReauthorizationFailed {0} - {1}", error.code, error.message);
			// A failed publish reauthorization still completes the login, with the token held at
			// that moment, so the caller gets a session without write permissions rather than an
			// error.
			pendingLogin.FillData(AccessToken);
			pendingLogin = null;
		}

		/// <summary>
		/// Reports the URL as the result and null as the error; with no callback stored, the event
		/// is dropped.
		/// </summary>
		protected void OnDialogCompleted(string url)
		{
			if(showDialogCallback != null)
			{
				showDialogCallback.Invoke(url, null);
			}
		}

		/// <summary>
		/// Reports a null result and the parsed error text to the stored callback.
		/// </summary>
		protected void OnDialogFailed(P31Error error)
		{
			if(showDialogCallback != null)
			{
				showDialogCallback.Invoke(null, Services.Social.FacebookError.Parse(error).ToString());
			}
		}

		/// <summary>
		/// A result that arrives with nothing pending is logged and dropped; the answer of a request
		/// cancelled by a newer one is dropped too.
		/// </summary>
		public void OnGraphCompleted(object obj)
		{
			Debug.LogFormat("OnGraphCompleted");

			if(DropCancelledGraph())
			{
				return;
			}
			if(pendingGraph == null)
			{
				Debug.LogErrorFormat("OnGraphCompleted received without pending graph. {0}", Json.encode(obj));
				return;
			}
			pendingGraph.FillData(obj);
			pendingGraph = null;
		}

		/// <summary>
		/// True for the answer of a request that a newer one cancelled, which is then dropped.
		/// </summary>
		protected bool DropCancelledGraph()
		{
			// Relies on answers coming back in the order the requests were sent, as noted on the
			// field.
			if(cancelledGraphs == 0)
			{
				return false;
			}
			cancelledGraphs--;
			return true;
		}

		/// <summary>
		/// Same order of checks as OnGraphCompleted, so a cancelled request's failure also uses up
		/// one dropped answer.
		/// </summary>
		public void OnGraphFailed(P31Error error)
		{
			if(DropCancelledGraph())
			{
				return;
			}
			if(pendingGraph == null)
			{
				Debug.LogErrorFormat("OnGraphFailed received without pending graph. {0}", error.message);
				return;
			}
			pendingGraph.SetError(error.message);
			pendingGraph = null;
		}
	}
}
