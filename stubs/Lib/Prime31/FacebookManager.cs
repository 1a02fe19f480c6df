// Stand-in for Prime31's FacebookManager (the native SDK's event hub) and P31Error: the static events
// the adapters subscribe to, raised by the FacebookAndroid stand-in, and the messages the SDK sends to
// the GameObject "FacebookManager" (sessionOpened, loginFailed, reauthorizationSucceeded).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	/// <summary>
	/// Each Raise method invokes its static event only if something is subscribed, so a result
	/// nobody listens for is dropped. The message handlers feed the same Raise methods:
	/// sessionOpened first stores the token on Facebook.instance, loginFailed decodes its JSON into
	/// a P31Error, and reauthorizationSucceeded ignores its argument.
	/// </summary>
	public class P31Error
	{
		public int code;
		public string message;
		public Dictionary<string, object> userInfo = new Dictionary<string, object>();

		public P31Error(int code, string message)
		{
			this.code = code;
			this.message = message;
		}
	}

	public class FacebookManager : MonoBehaviour
	{
		public static event Action sessionOpenedEvent;
		public static event Action reauthorizationSucceededEvent;
		public static event Action<P31Error> loginFailedEvent;
		public static event Action<P31Error> reauthorizationFailedEvent;
		public static event Action<string> dialogCompletedWithUrlEvent;
		public static event Action<P31Error> dialogFailedEvent;
		public static event Action<object> graphRequestCompletedEvent;
		public static event Action<P31Error> graphRequestFailedEvent;

		/// <summary>The session is open with this token.</summary>
		public void sessionOpened(string accessToken)
		{
			Facebook.instance.accessToken = accessToken;
			RaiseSessionOpened();
		}

		/// <summary>json: {"code", "message", "userInfo"?}; userInfo stays null when absent.</summary>
		public void loginFailed(string json)
		{
			var e = (Dictionary<string, object>)Json.decode(json);
			object code, message, userInfo;
			e.TryGetValue("code", out code);
			e.TryGetValue("message", out message);
			e.TryGetValue("userInfo", out userInfo);
			RaiseLoginFailed(new P31Error(Convert.ToInt32(code), (string)message) { userInfo = userInfo as Dictionary<string, object> });
		}

		public void reauthorizationSucceeded(string empty)
		{
			RaiseReauthorizationSucceeded();
		}

		internal static void RaiseSessionOpened() { if(sessionOpenedEvent != null) sessionOpenedEvent(); }
		internal static void RaiseReauthorizationSucceeded() { if(reauthorizationSucceededEvent != null) reauthorizationSucceededEvent(); }
		internal static void RaiseLoginFailed(P31Error e) { if(loginFailedEvent != null) loginFailedEvent(e); }
		internal static void RaiseReauthorizationFailed(P31Error e) { if(reauthorizationFailedEvent != null) reauthorizationFailedEvent(e); }
		internal static void RaiseDialogCompletedWithUrl(string url) { if(dialogCompletedWithUrlEvent != null) dialogCompletedWithUrlEvent(url); }
		internal static void RaiseDialogFailed(P31Error e) { if(dialogFailedEvent != null) dialogFailedEvent(e); }
		internal static void RaiseGraphRequestCompleted(object result) { if(graphRequestCompletedEvent != null) graphRequestCompletedEvent(result); }
		internal static void RaiseGraphRequestFailed(P31Error e) { if(graphRequestFailedEvent != null) graphRequestFailedEvent(e); }
	}
}
