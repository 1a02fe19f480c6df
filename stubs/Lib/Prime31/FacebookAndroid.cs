// Stand-in for Prime31's FacebookAndroid binding (the native Facebook SDK): a login succeeds only with a
// token a test armed (an armed blocked session fails SSO logins with 190/65001 until the forced dialog),
// the "pay" dialog fails as unpaid unless a test armed an order, and graph requests answer what
// Facebook.ArmGraph holds. Results come back at once through FacebookManager's events.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prime31
{
	public enum FacebookSessionLoginBehavior { SSOWithFallback, ForceDialogOnly }

	public enum FacebookSessionDefaultAudience { Friends }

	public static class FacebookAndroid
	{
		private static string armedToken;
		private static long? armedOrderId;
		private static bool sessionOpen;
		private static bool blocked;
		private static FacebookSessionLoginBehavior behavior;

		public static void init(bool printKeyHash = true)
		{
		}

		public static void setAppVersion(string version)
		{
		}

		public static void setSessionLoginBehavior(FacebookSessionLoginBehavior loginBehavior)
		{
			behavior = loginBehavior;
		}

		public static void loginWithReadPermissions(string[] permissions)
		{
			if(armedToken == null)
			{
				FacebookManager.RaiseLoginFailed(new P31Error(0, "login cancelled: no signed-in user"));
				return;
			}
			if(blocked && behavior != FacebookSessionLoginBehavior.ForceDialogOnly)
			{
				var error = new Dictionary<string, object> { { "code", 190 }, { "error_subcode", 65001 }, { "message", "Session temporarily blocked" } };
				var body = new Dictionary<string, object> { { "body", new Dictionary<string, object> { { "error", error } } } };
				FacebookManager.RaiseLoginFailed(new P31Error(0, "session blocked") { userInfo = new Dictionary<string, object> { { "com.facebook.sdk:ParsedJSONResponseKey", body } } });
				return;
			}
			blocked = false;
			sessionOpen = true;
			Facebook.instance.accessToken = armedToken;
			FacebookManager.RaiseSessionOpened();
		}

		public static void reauthorizeWithPublishPermissions(string[] permissions, FacebookSessionDefaultAudience defaultAudience)
		{
			if(!sessionOpen)
			{
				FacebookManager.RaiseReauthorizationFailed(new P31Error(0, "reauthorization failed: no open session"));
				return;
			}
			FacebookManager.RaiseReauthorizationSucceeded();
		}

		public static bool isSessionValid()
		{
			return sessionOpen;
		}

		public static void logout()
		{
			sessionOpen = false;
			Facebook.instance.accessToken = null;
		}

		/// <summary>
		/// "pay": completes with {"order_id", "status"} only when a test armed an order (used once), else
		/// fails "unpaid". Other dialogs need an open session and complete with a URL of the given parameters.
		/// </summary>
		public static void showDialog(string dialogType, Dictionary<string, string> parameters)
		{
			if(dialogType == "pay")
			{
				if(armedOrderId == null)
				{
					FacebookManager.RaiseDialogFailed(new P31Error(0, "unpaid: the payment was cancelled"));
					return;
				}
				string result = Json.encode(new Dictionary<string, object> { { "order_id", armedOrderId.Value }, { "status", "completed" } });
				armedOrderId = null;
				FacebookManager.RaiseDialogCompletedWithUrl(result);
				return;
			}
			if(string.IsNullOrEmpty(Facebook.instance.accessToken))
			{
				FacebookManager.RaiseDialogFailed(new P31Error(0, dialogType + " dialog failed: no open session"));
				return;
			}
			string query = string.Join("&", (parameters ?? new Dictionary<string, string>())
				.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value ?? string.Empty)));
			FacebookManager.RaiseDialogCompletedWithUrl("fbconnect://success?" + query);
		}

		public static void graphRequest(string graphPath, string httpMethod, Dictionary<string, object> parameters)
		{
			string error;
			object result = Facebook.Answer(graphPath, out error);
			if(error != null)
			{
				FacebookManager.RaiseGraphRequestFailed(new P31Error(0, error));
				return;
			}
			FacebookManager.RaiseGraphRequestCompleted(result);
		}

		/// <summary>
		/// Test only: a signed-in user; logins succeed with this token until ResetStandIn. A blocked
		/// session fails SSO logins until a ForceDialogOnly login opens it.
		/// </summary>
		public static void ArmLogin(string accessToken, bool blockedSession = false)
		{
			armedToken = accessToken;
			blocked = blockedSession;
		}

		/// <summary>Test only: the next "pay" dialog is paid with this order id.</summary>
		public static void ArmPayment(long orderId)
		{
			armedOrderId = orderId;
		}

		/// <summary>Test only: no armed user or payment, session closed.</summary>
		public static void ResetStandIn()
		{
			armedToken = null;
			armedOrderId = null;
			sessionOpen = false;
			blocked = false;
		}
	}
}
