/*
 * Static methods with the same names and signatures as the binding calls the mobile adapter makes,
 * each doing nothing; isSessionValid always reports false, so code calling it sees no session. No
 * event is ever raised from here, so nothing waiting on a result gets an answer.
 */
using System.Collections.Generic;

using Prime31;

namespace Commons.Services.Social.FacebookAdapters
{
	class FacebookNullBinding
	{
		public FacebookNullBinding()
		{
		}

		public static void init(bool printKeyHash = true)
		{
		}

		public static void loginWithReadPermissions(string[] permissions)
		{
		}

		public static void loginWithPublishPermissions(string[] permissions)
		{
		}

		public static void reauthorizeWithReadPermissions(string[] permissions)
		{
		}

		public static void reauthorizeWithPublishPermissions(string[] permissions, FacebookSessionDefaultAudience defaultAudience)
		{
		}

		/// <summary>
		/// False rather than true, unlike FacebookNullAdapter.IsSessionValid.
		/// </summary>
		public static bool isSessionValid()
		{
			return false;
		}

		public static void logout()
		{
		}

		public static void showDialog(string dialogType, Dictionary<string, string> parameters)
		{
		}

		public static void setAppVersion(string version)
		{
		}

		public static void graphRequest(string graphPath, string httpMethod, Dictionary<string, object> parameters)
		{
		}
	}
}
