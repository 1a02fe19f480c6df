/*
 * Serves IFacebookAdapter without the device binding: the token is read and written directly on
 * the Prime31 Facebook instance, and graph requests go through that instance. Login always gives
 * back a failed result, the session always counts as valid, and Logout and ShowDialog do nothing,
 * so a dialog handler is never called. Each graph request gets its own result and callback, so a
 * new request does not cancel an earlier one.
 */
using System.Collections.Generic;

using Prime31;
using Commons.Utils;

namespace Commons.Services.Social.FacebookAdapters
{
	public class FacebookNullAdapter : IFacebookAdapter
	{
		public event System.Action SessionOpenedEvent;
		public event System.Action<FacebookError> LoginFailedEvent;

		protected string accessToken;
		
		public FacebookNullAdapter()
		{
		}

		public string AccessToken
		{
			get
			{
				return Facebook.instance.accessToken;
			}
			set
			{
				Facebook.instance.accessToken = value;
			}
		}

		public void Init()
		{
			// Request debugging follows the test flag on each Init.
			Facebook.instance.debugRequests = Preferences.GamePrefs.Test;
		}

		public AsyncResult<string> Login(bool forceDialog)
		{
			return AsyncResultHelper.CreateError<string>("not implemented");
		}
		
		public bool IsSessionValid()
		{
			return true;
		}
		
		public void Logout()
		{
		}
		
		public void ShowDialog(string dialogType, Dictionary<string, string> parameters, System.Action<object, string> completionHandler)
		{
		}
		
		public AsyncResult<object> GraphRequest(string path, string httpVerb, Dictionary<string, object> parameters = null)
		{
			AsyncResult<object> result = new AsyncResult<object>();
			// The callback captures its own result, so answers cannot be matched to the wrong
			// request.
			System.Action<string, object> callback = (error, obj) =>
			{
				if(!string.IsNullOrEmpty(error))
				{
					result.SetError(error);
				}
				else
				{
					result.FillData(obj);
				}
			};

			Facebook.instance.graphRequest(path, HTTPUtils.Parse(httpVerb), parameters, callback);
			return result;
		}
	}
}
