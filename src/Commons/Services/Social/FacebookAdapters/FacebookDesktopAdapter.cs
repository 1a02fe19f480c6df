using System.Collections.Generic;

using Commons.Models.Settings;
using Commons.Utils;

using Prime31;

using UnityEngine;

using Facebook = Prime31.Facebook;

namespace Commons.Services.Social.FacebookAdapters
{
	public class FacebookDesktopAdapter : FacebookMobileAdapter
	{
		private const string EditorTokenKey = "EDITOR_FacebookService_EditorToken";

		private bool logged;

		public FacebookDesktopAdapter()
		{
			logged = !string.IsNullOrEmpty(EditorToken);
		}

		public override string AccessToken
		{
			get
			{
				if(!logged)
				{
					return string.Empty;
				}
				return EditorToken;
			}
			set
			{
				// Do nothing
			}
		}

		public static string EditorToken
		{
			get
			{
				return PlayerPrefs.GetString(EditorTokenKey);
			}
			set
			{
#if UNITY_ANDROID || UNITY_IOS || UNITY_WP8
				Prime31.Facebook.instance.accessToken = value;
#endif
				PlayerPrefs.SetString(EditorTokenKey, value);
				PlayerPrefs.Save();
			}
		}

		public void DeleteEditorToken()
		{
			PlayerPrefs.DeleteKey(EditorTokenKey);
#if UNITY_ANDROID || UNITY_IOS || UNITY_WP8
			Prime31.Facebook.instance.accessToken = string.Empty;
#endif
		}

		public override bool IsSessionValid()
		{
			return !string.IsNullOrEmpty(AccessToken); ;
		}

		public override void Init()
		{
#if UNITY_ANDROID || UNITY_IOS || UNITY_WP8
			Prime31.Facebook.instance.accessToken = EditorToken;
#endif
			FacebookManager.sessionOpenedEvent += OnSessionOpened;
			FacebookManager.reauthorizationSucceededEvent += OnReauthorization;
			FacebookManager.loginFailedEvent += OnLoginFailed;
			FacebookManager.dialogCompletedWithUrlEvent += OnDialogCompleted;
			FacebookManager.dialogFailedEvent += OnDialogFailed;
		}

		private GameObject GetEventManager()
		{
			GameObject eventManager = GameObject.Find("FacebookManager");
			if(eventManager == null)
			{
				throw new System.NullReferenceException("Cannot find GameObject named FacebookManager");
			}
			return eventManager;
		}

		protected override void DoLogin(bool forceDialog)
		{
			if(string.IsNullOrEmpty(EditorToken))
			{
				GetEventManager().SendMessage("loginFailed", "{ \"code\": 0, \"message\": \"missing token\" }");
				return;
			}
			logged = true;
			GetEventManager().SendMessage("sessionOpened", EditorToken);
		}

		protected override void DoGraphRequest(string path, string httpVerb, Dictionary<string, object> parameters = null)
		{
			Facebook.instance.graphRequest(path, HTTPUtils.Parse(httpVerb), parameters, DoGraphRequestHandler);
		}

		private void DoGraphRequestHandler(string error, object obj)
		{
			if(DropCancelledGraph())
			{
				return;
			}
			if(pendingGraph == null)
			{
				Debug.LogWarning("Ignoring Graph response.");
				return;
			}
			if(!string.IsNullOrEmpty(error))
			{
				pendingGraph.SetError(error);
			}
			else
			{
				pendingGraph.FillData(obj);
			}
			pendingGraph = null;
		}

		protected override void OnSessionOpened()
		{
			Debug.LogFormat("FacebookDesktopAdapter.OnSessionOpened");
			if(!string.IsNullOrEmpty(GameSettings.FBScopeWrite))
			{
				string[] permissions = GameSettings.FBScopeWrite.Split(new char[] { ',' });
				if(permissions.Length > 0)
				{
					Debug.LogFormat("FacebookDesktopAdapter. Going to reauthorize with write permissions");
					GetEventManager().SendMessage("reauthorizationSucceeded", string.Empty);
					return;
				}
			}
			pendingLogin.FillData(Prime31.Facebook.instance.accessToken);
			pendingLogin = null;
		}

		public override void Logout()
		{
			logged = false;
		}

		/// <summary>
		/// Dialogs go through the SDK as on a device; the result comes back through the dialog events.
		/// </summary>
		public override void ShowDialog(string dialogType, Dictionary<string, string> parameters, System.Action<object, string> completionHandler)
		{
			base.ShowDialog(dialogType, parameters, completionHandler);
		}
	}
}
