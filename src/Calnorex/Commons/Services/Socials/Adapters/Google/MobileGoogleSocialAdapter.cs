/*
 * Android implementation of the Google adapter, driving a Java plugin through JNI. Init gets the
 * plugin singleton and sets it up with the server client id. DoLogin asks the plugin to show the
 * sign-in flow; the outcome comes back through the base class callbacks. On other platforms Init
 * does nothing, so every login fails at once.
 */
using Calnorex.Commons.Models.Socials;
using Calnorex.Commons.Native;
using Calnorex.Commons.Profiles;
using Calnorex.Commons.Services.Socials.Adapters.Google;
using Calnorex.Commons.Services.Switches;
using Calnorex.Commons.Utils;
using Calnorex.Commons.Utils.Json;
using Calnorex.Commons.Utils.Threading;
using Calnorex.Commons.Utils.Unity;
using Calnorex.Commons.Utils.Web;
using UnityEngine;
using SocialNetworking;

namespace Calnorex.Commons.Services.Socials.Adapters.Google
{
    public class MobileGoogleSocialAdapter : BaseGoogleSocialAdapter
    {
		/// <summary>
		/// Stays null until Init succeeds on Android; DoLogin uses it to tell whether login is
		/// possible.
		/// </summary>
		private AndroidJavaObject _googlePlusClient;

		public MobileGoogleSocialAdapter ()	: base()
		{
		}

		public override void Init ()
		{
			if (Application.platform != RuntimePlatform.Android) {
				logger.Debug ("Ignoring Init() because it is not Android platform");
				return;
			}
			
			// A nonzero code leaves the client null, so later logins return false.
			int errorCode = AndroidJNI.AttachCurrentThread ();
			if (errorCode != 0) {
				logger.DebugFormat ("AndroidJNI attach error: {0}", errorCode);
				return;
			}
			
			using(AndroidJavaClass pluginClass = new AndroidJavaClass("com.calnorex.unity3d.plugins.socialnetworking.google.GoogleClient")) {

				_googlePlusClient = pluginClass.CallStatic<AndroidJavaObject>("getInstance");
				// The server client id comes from ProfileSettings and is passed to the plugin's
				// init.
				_googlePlusClient.Call("init", ProfileSettings.GoogleServerClientId);
			}
		}

		protected override bool DoLogin(bool forceDialog)
		{
			if (_googlePlusClient == null) {
				logger.Error ("Login: Client not initialized");
				return false;
			}

			logger.Debug ("Trying to log in to Google ...");
			// forceDialog is passed to the plugin; true only means the call was made, not that
			// sign-in worked.
			_googlePlusClient.Call("login", forceDialog);
			return true;
		}
    }

}
