/*
 * Exercises sign-in, merge conflicts, friends, profiles, pictures, requests and achievements
 * through the AuthenticationService of the booted context. Asynchronous results are settled by
 * pumping the engine loop, and graph replies are armed for each request path before the call that
 * reads them. Other players are created by logging in to the test server over HTTP, which gives
 * the TELRILOR ids that the friend and profile lookups resolve. Helpers that switch platform or
 * user are undone in finally blocks or in Dispose, because later tests share the same static
 * state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using Commons.Backend;
using Commons.Models.Social;
using Commons.Preferences;
using Commons.Services.Social;
using Commons.Services.Social.FacebookAdapters;
using Commons.Services.Switches;
using Commons.Utils;
using Prime31;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Social networks (S4-S13, S17) through the booted context. Off device the Facebook adapter is the
	/// desktop one (the editor token) and Google+ is the null client; the Android paths are taken by
	/// switching the platform and playing the SDK's side (FacebookAndroid, GooglePlusEventManager).
	/// Each test ends with an anonymous user current again, as the start leaves it.
	/// </summary>
	[Collection("engine")]
	public class SocialTests : IDisposable
	{
		/// <summary>
		/// Looked up from the booted context on every use.
		/// </summary>
		static AuthenticationService Auth { get { return Boot.Get<AuthenticationService>("authenticationService"); } }

		/// <summary>
		/// Pumps the engine until the result is no longer pending, asserts it settled in time, and
		/// returns the same object so the caller can read Data or Error.
		/// </summary>
		static AsyncResult<T> Wait<T>(AsyncResult<T> result)
		{
			Assert.True(Boot.RunUntil(() => !result.HasPendingResult));
			return result;
		}

		/// <summary>
		/// Builds the graph "picture" fragment. A silhouette picture is the case S11 expects to map
		/// to a null URL.
		/// </summary>
		static string Picture(string url, bool silhouette)
		{
			return "\"picture\":{\"data\":{\"url\":\"" + url + "\",\"is_silhouette\":" + (silhouette ? "true" : "false") + "}}";
		}

		/// <summary>Another player logs in to the server from their own device; gives their TELRILOR id.</summary>
		static long OtherPlayer(string network, string socialId)
		{
			// Sends the login straight to the server with a JSON body, blocking on the reply, and
			// reads session.telrilorId from the answer.
			string body = "{\"network\":\"" + network + "\",\"auth\":{\"socialId\":\"" + socialId + "\",\"token\":\"t-" + socialId + "\"}}";
			using (var http = new HttpClient())
			{
				string reply = http.PostAsync(Boot.ServerUrl + "/telrilor/login", new StringContent(body, Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result;
				return JSONObject.Parse(reply).GetObject("session").GetLong("telrilorId");
			}
		}

		/// <summary>Logs in to the backend as a new user and waits for the switch to it.</summary>
		static void LoginAndSwitch(Credentials credentials)
		{
			long before = GamePrefs.UserId;
			// The login must give data, and then both the user id change and GameLoader.Done are
			// awaited, because the switch reloads the game.
			Assert.True(Wait(Auth.AuthenticateWithCredentials(credentials)).HasData);
			Assert.True(Boot.RunUntil(() => GamePrefs.UserId != before && GameLoader.Done));
		}

		/// <summary>A Facebook user (the editor token, the graph's "me") signed in and current.</summary>
		static Credentials SignInFacebook()
		{
			Boot.Context();
			// A random social id gives each test a Facebook identity no other player holds, so
			// this sign-in never meets a merge conflict.
			string id = "fb-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			// The desktop adapter signs in with EditorToken. The "me" reply supplies the profile
			// fields that S4 checks.
			FacebookDesktopAdapter.EditorToken = "token-" + id;
			Facebook.ArmGraph("me", "{\"id\":\"" + id + "\",\"name\":\"Ann\",\"email\":\"ann@farm.test\",\"gender\":\"female\",\"birthday\":\"07/04/1990\"}");
			Credentials credentials = Wait(Auth.Authenticate(SocialNetwork.Facebook)).Data;
			LoginAndSwitch(credentials);
			return credentials;
		}

		/// <summary>On Android: Google+ signs in through the plugin's callbacks and logs in to the backend.</summary>
		static Credentials SignInGooglePlus(GooglePlusService gplus, GooglePlusEventManager plugin, string id)
		{
			// Android must be set before Init for Google+ to be enabled. The login then stays
			// pending until the plugin's loginSuccess callback is played.
			Application.platform = RuntimePlatform.Android;
			gplus.Init();
			var login = Auth.Authenticate(SocialNetwork.GooglePlus);
			Assert.True(login.HasPendingResult);
			plugin.loginSuccess("{\"accountName\":\"" + id + "@farm.test\",\"accessToken\":\"g-" + id + "\",\"id\":\"" + id + "\",\"birthday\":\"1990-07-04\",\"displayName\":\"Gus\",\"gender\":0}");
			Credentials credentials = Wait(login).Data;
			LoginAndSwitch(credentials);
			return credentials;
		}

		static void LeaveAndroid(GooglePlusService gplus)
		{
			// Back to the desktop platform, and Init again so Google+ is off for later tests.
			// Callers run this in finally.
			Application.platform = RuntimePlatform.LinuxPlayer;
			gplus.Init();
		}

		/// <summary>A Facebook login aimed at this device's account, whose identity another player holds: the merge popup opens.</summary>
		static SocialMergeConfirmationPopup MergeConflict(long device, out long other, out Credentials facebook)
		{
			// Another player first claims this Facebook id on the server, so logging this device's
			// account in with it conflicts and opens the merge popup.
			string id = "fb-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			other = OtherPlayer("facebook", id);
			var credentials = facebook = new Credentials(SocialNetwork.Facebook, id, "t-" + id, "Fb", "", SocialNetworking.Gender.Other, null);
			Auth.AuthenticateWithCredentials(facebook, MergeAction.SwitchAccounts(device));
			var popups = Boot.Get<PopupManager>("popupManager");
			SocialMergeConfirmationPopup popup = null;
			// Waits until the current popup is a merge popup for these exact credentials. A popup
			// left from an earlier login cannot satisfy the wait.
			Assert.True(Boot.RunUntil(() => (popup = popups.currentPopup as SocialMergeConfirmationPopup) != null && popup.MergeUsersDef.Credentials == credentials));
			return popup;
		}

		public void Dispose()
		{
			// Only signs back in when a non-anonymous network is current and loading has finished.
			// It logs in anonymously through the TELRILOR connector, as the start does.
			if (GameLoader.Done && Auth.CurrentSocialNetwork != SocialNetwork.Anonymous)
			{
				LoginAndSwitch(Wait(Boot.Get<ITelrilorConnector>("telrilorConnector").Authenticate()).Data);
			}
		}

		[Fact]
		public void S17TokenScreenShowsTheStoredTokenAndOkStoresTheTypedOne()
		{
			Boot.Context();
			FacebookDesktopAdapter.EditorToken = "old-token";
			var menu = Boot.Get<GUIUpdateFacebookToken>("guiUpdateFacebookToken");
			var screen = Boot.Get<GUIFacebookToken>("guiFacebookToken");
			int clicks = 0;
			menu.OnClick += (s, e) => clicks++;
			// The menu is opened twice, yet pressing OK counts one click and hides the screen.
			menu.OpenMenu(SocialNetwork.Facebook);
			menu.OpenMenu(SocialNetwork.Facebook);
			Assert.True(screen.Visible);
			Assert.Equal("old-token", screen.AccessToken);
			screen.AccessToken = "typed-token";
			screen.OnButtonClick(GUIButtonType.OK);
			Assert.Equal(1, clicks);
			Assert.False(screen.Visible);
			Assert.Equal("typed-token", FacebookDesktopAdapter.EditorToken);
		}

		[Fact]
		public void S3AMergeConflictOpensThePopupAndEachChoiceCompletesTheLogin()
		{
			Boot.Context();
			// Closes any leftover popup before the merge conflict is provoked.
			Boot.Get<PopupManager>("popupManager").ForceCloseAll();
			var results = new List<bool>();
			// Records the success flag of every finished authentication, so the test can check
			// that neither choice failed.
			AuthenticationHandler done = (s, e) => results.Add(e.Success);
			Auth.AuthenticationDone += done;
			try
			{
				long device = Auth.GetCurrentSession().TelrilorId, user = GamePrefs.UserId, other;
				Credentials facebook;
				SocialMergeConfirmationPopup popup = MergeConflict(device, out other, out facebook);
				Assert.StartsWith("This device: player " + device + ", ", popup.deviceAccount.label.text);
				Assert.Equal("Another account: player " + other, popup.otherAccount.label.text);
				// Keeping the device account leaves the session and user unchanged, while the
				// Facebook credentials become the current ones.
				popup.transform.FindChild("deviceAccount/keepButton").SendMessage("OnClick");
				Assert.True(Boot.RunUntil(() => results.Count == 1));
				Assert.Equal(device, Auth.GetCurrentSession().TelrilorId);
				Assert.Equal(user, GamePrefs.UserId);
				Assert.True(facebook.SameUser(Auth.GetCurrentCredentials()));

				popup = MergeConflict(device, out other, out facebook);
				// Switching makes the other player's TELRILOR id the session and loads a different
				// user.
				popup.transform.FindChild("otherAccount/switchButton").SendMessage("OnClick");
				Assert.True(Boot.RunUntil(() => GamePrefs.UserId != user && GameLoader.Done));
				Assert.Equal(other, Auth.GetCurrentSession().TelrilorId);
				Assert.True(facebook.SameUser(Auth.GetCurrentCredentials()));
				Assert.DoesNotContain(false, results);
			}
			finally
			{
				// Unsubscribes so the handler does not keep collecting results in later tests.
				Auth.AuthenticationDone -= done;
			}
		}

		[Fact]
		public void S4FacebookSignInGivesTheProfileAndAMissingTokenFails()
		{
			Boot.Context();
			Assert.IsType<FacebookDesktopAdapter>(Boot.Get<IFacebookAdapter>("fbAdapter"));
			// An empty editor token fails the sign-in at once with "missing token".
			FacebookDesktopAdapter.EditorToken = "";
			Assert.Equal("missing token", Wait(Auth.Authenticate(SocialNetwork.Facebook)).Error);
			Credentials c = SignInFacebook();
			Assert.Equal(SocialNetwork.Facebook, c.Network);
			Assert.Equal("token-" + c.SocialId, c.Token);
			Assert.Equal("Ann", c.Name);
			Assert.Equal("ann@farm.test", c.Email);
			// The birthday string in the "me" reply is read month first.
			Assert.Equal(SocialNetworking.Gender.Female, c.Gender);
			Assert.Equal(new DateTime(1990, 7, 4), c.Birthday);
			Assert.True(c.SameUser(Auth.GetCurrentCredentials()));
		}

		[Fact]
		public void S4OnADeviceABlockedSessionRetriesWithTheDialog()
		{
			Boot.Context();
			var fb = Boot.Get<FacebookService>("facebookService");
			var desktop = Boot.Get<IFacebookAdapter>("fbAdapter");
			// Android must be current before the factory call, so that the factory returns the
			// mobile adapter.
			Application.platform = RuntimePlatform.Android;
			var mobile = (FacebookMobileAdapter) FacebookAdapterFactory.Create();
			try
			{
				mobile.Init();
				fb.FBAdapter = mobile;
				// The armed login reports a blocked session. The adapter retries through the
				// dialog and still ends with this token. A "me" reply without a gender gives
				// Gender.Other.
				FacebookAndroid.ArmLogin("blocked-token", true);
				Facebook.ArmGraph("me", "{\"id\":\"fb-device\",\"name\":\"Dev\"}");
				Credentials c = Wait(fb.Authenticate(false)).Data;
				Assert.Equal("blocked-token", c.Token);
				Assert.Equal("fb-device", c.SocialId);
				Assert.Equal(SocialNetworking.Gender.Other, c.Gender);
			}
			finally
			{
				// Puts the desktop adapter and platform back even if an assertion failed.
				fb.FBAdapter = desktop;
				mobile.Dispose();
				FacebookAndroid.ResetStandIn();
				Application.platform = RuntimePlatform.LinuxPlayer;
			}
		}

		[Fact]
		public void S5GooglePlusIsOffOffDeviceAndOnAndroidSignsInAndSavesTheRefreshedToken()
		{
			Boot.Context();
			var gplus = Boot.Get<GooglePlusService>("googlePlusService");
			Assert.False(gplus.Enabled);
			// Off device Google+ is disabled, and signing in with it fails with a "not enabled"
			// error.
			Assert.Contains("not enabled", Wait(Auth.Authenticate(SocialNetwork.GooglePlus)).Error);
			var plugin = UnityEngine.Object.FindObjectOfType<GooglePlusEventManager>();
			try
			{
				Credentials c = SignInGooglePlus(gplus, plugin, "g-s5");
				Assert.Equal("g-s5@farm.test", c.Email);
				// Gender 0 in the plugin's login payload comes out as Male.
				Assert.Equal(SocialNetworking.Gender.Male, c.Gender);
				Assert.Equal(SocialNetwork.GooglePlus, Auth.CurrentSocialNetwork);
				// The plugin's refresh callback replaces the token of the current credentials.
				plugin.refreshSuccess("{\"accountName\":\"g-s5@farm.test\",\"accessToken\":\"refreshed\"}");
				Assert.True(Boot.RunUntil(() => Auth.GetCurrentCredentials().Token == "refreshed"));
			}
			finally
			{
				LeaveAndroid(gplus);
			}
		}

		[Fact]
		public void S6GameCenterAnswersNotSupported()
		{
			Boot.Context();
			var gc = Boot.Get<GameCenterService>("gameCenterService");
			Assert.Equal("GameCenter Not Supported", Wait(Auth.Authenticate(SocialNetwork.GameCenter)).Error);
			// GetFriends is read without waiting: the "not supported" error is available
			// immediately.
			Assert.Equal("GameCenter Not Supported", gc.GetFriends(null).Error);
			string error = null;
			gc.AppRequest("hi", callback: (data, e) => error = e);
			Assert.Equal("GameCenter Not Supported", error);
		}

		[Fact]
		public void S8FriendsWhoPlayComeWithTheirIdsAndAGraphErrorFailsAtOnce()
		{
			SignInFacebook();
			string friend = "fbf-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			long tid = OtherPlayer("facebook", friend);
			// A graph error object fails the friends request, and its message is wrapped in the
			// error text.
			Facebook.ArmGraph("me/friends", "{\"error\":{\"message\":\"boom\"}}");
			Assert.Equal("[ERROR IN RESULT FB DATA: 'boom']", Wait(Auth.GetFriends()).Error);
			Facebook.ArmGraph("me/friends", "{\"data\":[{\"id\":\"" + friend + "\",\"name\":\"Bob\",\"installed\":true," + Picture("http://p/bob.png", false)
				+ "},{\"id\":\"not-a-player\",\"name\":\"Eve\"," + Picture("http://p/eve.png", true) + "}]}");
			// A backend answer without an ids array fails the friends result.
			string path = Commons.Config.Instance.Get("telrilor.to.telrilor.ids.path");
			Commons.Config.Instance.Set("telrilor.to.telrilor.ids.path", "/telrilor/toSocialIds");
			try { Assert.Equal("No telrilor ids found", Wait(Auth.GetFriends()).Error); }
			finally { Commons.Config.Instance.Set("telrilor.to.telrilor.ids.path", path); }
			var friends = Wait(Auth.GetFriends()).Data;
			// Only the friend who is a player on the server comes back, carrying that player's
			// TELRILOR id.
			Assert.Equal(tid, friends.Single().TelrilorId);
			Assert.Equal("Bob", friends[0].Name);
			// The second request returns the same list object without waiting, so friends are
			// cached after the first success.
			Assert.Same(friends, Auth.GetFriends().Data);
		}

		[Fact]
		public void S9InvitableFriendsAndTheFriendsFallbackSwitch()
		{
			SignInFacebook();
			var switches = Boot.Get<ISwitchService>("switchService");
			Facebook.ArmGraph("me/invitable_friends", "{\"data\":[{\"id\":\"inv1\",\"name\":\"Ivy\"," + Picture("http://p/ivy.png", false) + "}]}");
			Facebook.ArmGraph("me/friends", "{\"data\":[{\"id\":\"fr1\",\"name\":\"Fay\",\"installed\":true," + Picture("http://p/fay.png", false) + "}]}");
			try
			{
				// With the fallback switch off, invitable friends come from the
				// "me/invitable_friends" reply and are marked not installed.
				switches.Set("social.facebook.friendsfallback", false);
				var invitable = Wait(Auth.GetInvitableFriends()).Data;
				Assert.Equal("Ivy", invitable.Single().Name);
				Assert.False(invitable[0].AppInstalled);
				switches.Set("social.facebook.friendsfallback", true);
				// With the switch on, the test signs in again and then expects the entry from the
				// "me/friends" reply instead.
				Wait(Auth.Authenticate(SocialNetwork.Facebook));
				Assert.Equal("Fay", Wait(Auth.GetInvitableFriends()).Data.Single().Name);
			}
			finally
			{
				switches.UnSet("social.facebook.friendsfallback");
			}
		}

		[Fact]
		public void S10ProfilesByIdComeFromFacebookAndGooglePlusThenFromTheCache()
		{
			SignInFacebook();
			string friend = "fbp-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			long fbTid = OtherPlayer("facebook", friend), gTid = OtherPlayer("gplus", "gp-s10");
			// Profiles by id are read through the "/" graph path, keyed by social id.
			Facebook.ArmGraph("/", "{\"" + friend + "\":{\"id\":\"" + friend + "\",\"name\":\"Pat\",\"installed\":true," + Picture("http://p/pat.png", false) + "}}");
			var pat = Wait(Auth.GetSocial(fbTid)).Data;
			Assert.Equal("Pat", pat.Name);
			Assert.Equal(SocialNetwork.Facebook, pat.SocialNetwork);
			var gus = Wait(Auth.GetSocial(gTid)).Data;
			Assert.Equal("gp-s10", gus.SocialId);
			// A Google+ profile's picture is the server's avatar path for that social id.
			Assert.EndsWith("/avatars/gp-s10.png", gus.PictureUrl);
			// Both ids are now cached, so the array request has data at once and keeps the
			// requested order.
			var cached = Auth.GetSocial(new long[] { fbTid, gTid });
			Assert.True(cached.HasData);
			Assert.Equal(new[] { fbTid, gTid }, cached.Data.Select(u => u.TelrilorId));
		}

		[Fact]
		public void S10ProfilesArePairedByIdWhenTheNetworkAnswersInAnotherOrder()
		{
			SignInFacebook();
			string pat = "fbp-" + Guid.NewGuid().ToString("N").Substring(0, 8), quin = "fbq-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			long patTid = OtherPlayer("facebook", pat), quinTid = OtherPlayer("facebook", quin);
			// The error reply contains braces, and the profile error must still carry the message
			// intact.
			Facebook.ArmGraph("/", "{\"error\":{\"message\":\"Unknown field {nick}\"}}");
			Assert.Contains("Unknown field {nick}", Wait(Auth.GetSocial(patTid)).Error);
			// The reply lists the second player first. Profiles are matched by id, not by
			// position.
			Facebook.ArmGraph("/", "{\"" + quin + "\":{\"id\":\"" + quin + "\",\"name\":\"Quin\"," + Picture("http://p/quin.png", false) + "},\"" + pat + "\":{\"id\":\"" + pat + "\",\"name\":\"Pat\"," + Picture("http://p/pat.png", false) + "}}");
			var users = Wait(Auth.GetSocial(new[] { patTid, quinTid })).Data;
			Assert.Equal("Pat", users.Single(u => u.TelrilorId == patTid).Name);
			Assert.Equal("Quin", users.Single(u => u.TelrilorId == quinTid).Name);
		}

		[Fact]
		public void S11PicturesAreUrlsOrNullForASilhouette()
		{
			SignInFacebook();
			OtherPlayer("gplus", "gp-s11");
			Facebook.ArmGraph("fb-pic", "{\"id\":\"fb-pic\",\"name\":\"Pia\"," + Picture("http://p/pia.png", false) + "}");
			Facebook.ArmGraph("fb-none", "{\"id\":\"fb-none\",\"name\":\"Nat\"," + Picture("http://p/default.png", true) + "}");
			Assert.Equal("http://p/pia.png", Wait(Auth.GetPictureOf(SocialNetwork.Facebook, "fb-pic")).Data);
			var none = Wait(Auth.GetPictureOf(SocialNetwork.Facebook, "fb-none"));
			Assert.True(none.HasData);
			// A silhouette picture succeeds with null data rather than failing.
			Assert.Null(none.Data);
			Assert.EndsWith("/avatars/gp-s11.png", Wait(Auth.GetPictureOf(SocialNetwork.GooglePlus, "gp-s11")).Data);
			// A Google+ id with no player on the server fails, and the anonymous network fails
			// without waiting.
			Assert.True(Wait(Auth.GetPictureOf(SocialNetwork.GooglePlus, "nobody")).HasError);
			Assert.True(Auth.GetPictureOf(SocialNetwork.Anonymous, "x").HasError);
		}

		[Fact]
		public void S12InviteSendAndAskCompleteThroughTheDialogAndGooglePlusSharesCallBack()
		{
			SignInFacebook();
			var invitation = new SocialInvitation { Title = "Farm", Message = "Come and play" };
			var ids = new List<string> { "f1", "f2" };
			Assert.True(Wait(Auth.InviteFriends(ids, invitation)).Data);
			Assert.True(Wait(Auth.SendToFriends(ids, invitation)).Data);
			Assert.True(Wait(Auth.AskForFriends(ids, invitation)).Data);
			object url = null;
			Boot.Get<FacebookService>("facebookService").AppRequest("hi", new[] { "f1" }, excludeIds: new[] { "f2", "f3" }, completionHandler: (u, e) => url = u);
			// The completion handler receives the request URL, where the excluded ids are
			// comma-joined and URL-encoded.
			Assert.Contains("exclude_ids=f2%2Cf3", (string) url);
			bool called = false;
			Boot.Get<GooglePlusService>("googlePlusService").AppRequest("hi", new[] { "g1" }, "", null, null, "", "", null, null, (data, error) => called = error == null);
			// The Google+ share reports success with a null error without any waiting.
			Assert.True(called);
		}

		[Fact]
		public void S13GooglePlusUnlocksAndListsAchievementsFacebookAndGameCenterHaveNone()
		{
			Boot.Context();
			// Facebook refuses achievements, and GameCenter reports that it has none.
			Assert.False(Boot.Get<FacebookService>("facebookService").Achieve(null, "a", true));
			Assert.False(Boot.Get<GameCenterService>("gameCenterService").HasAchievements);
			var gplus = Boot.Get<GooglePlusService>("googlePlusService");
			try
			{
				Credentials c = SignInGooglePlus(gplus, UnityEngine.Object.FindObjectOfType<GooglePlusEventManager>(), "g-s13");
				Assert.True(gplus.Achieve(c, "first-harvest", true));
				Assert.True(gplus.Achieve(c, "shown", false));
				IList<UnityEngine.SocialPlatforms.IAchievement> list = null;
				// Unlocking completes asynchronously. The test retries up to 50 times, pumping the
				// engine briefly each time, until the list is no longer empty.
				for (int i = 0; i < 50 && (list == null || list.Count == 0); i++)
				{
					Boot.RunUntil(() => false, 2);
					list = Wait(gplus.GetAchievements(c)).Data;
				}
				// Only the achievement unlocked with true is listed, complete at 100 percent. The
				// one sent with false does not appear.
				Assert.Equal("first-harvest", list.Single().id);
				Assert.True(list[0].completed);
				Assert.Equal(100, list[0].percentCompleted);
				// Credentials carrying an unknown refresh token fail the listing.
				Assert.True(Wait(gplus.GetAchievements(c.RefreshToken("unknown"))).HasError);
			}
			finally
			{
				LeaveAndroid(gplus);
			}
		}
	}
}
