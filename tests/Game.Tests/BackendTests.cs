using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Commons;
using Commons.Backend;
using Commons.Backend.Rest;
using Commons.Daos;
using Commons.Daos.Backend;
using Commons.Daos.Social;
using Commons.Daos.Switches;
using Commons.Daos.Users;
using Commons.Events;
using Commons.Models.Settings;
using Commons.Models.Social;
using Commons.Models.Support;
using Commons.Models.Timers;
using Commons.Preferences;
using Commons.Services.Social;
using Commons.Services.Support;
using Commons.Services.Users;
using Commons.Utils;
using Community.CsharpSqlite.SQLiteClient;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// B1 HTTP client, sign-in and backend login (S1/B2, S2/B3, S3, S7, S14), support tickets (S15),
	/// the current user (S16) and local storage (B4), through the booted context and the stand-in server.
	/// </summary>
	[Collection("engine")]
	public class BackendTests
	{
		/// <summary>
		/// Tests of other parts set GamePrefs.UserId to users of their own; this puts back a user
		/// that has signed in.
		/// </summary>
		static AuthenticationService Auth
		{
			get
			{
				var auth = Boot.Get<AuthenticationService>("authenticationService");
				// When another test left a user with no session, the first stored credential
				// becomes the user, and the caches are cleared so services reload it. First throws
				// if no credentials are stored at all.
				if (auth.GetCurrentSession() == null)
				{
					GamePrefs.UserId = Boot.Get<ICredentialsDao>("credentialsDao").GetAll().Keys.First();
					Boot.Get<IPersistenceManager>("persistenceManager").ClearCaches();
				}
				return auth;
			}
		}

		static T Done<T>(T http) where T : Http
		{
			// Sends the request, then pumps the engine until it reports done. Assert.True fails
			// the test if RunUntil gives false.
			http.Send();
			Assert.True(Boot.RunUntil(() => http.isDone));
			return http;
		}

		static AsyncResult<T> Wait<T>(AsyncResult<T> result)
		{
			Assert.True(Boot.RunUntil(() => !result.HasPendingResult));
			return result;
		}

		static long Incidents(string code)
		{
			// Counts the stored incident rows with this code, so a test can see which failures
			// were logged.
			return (long) Boot.Get<DaoSupport>("daoSupport").QueryForObject("select count(*) from incident where code = ?", new SqliteParameter("code", code));
		}

		/// <summary>A new anonymous account, logged in: the login switches to it and reloads LoadingScene.</summary>
		static Credentials SwitchToNewAccount()
		{
			Credentials credentials = Wait(Boot.Get<ITelrilorConnector>("telrilorConnector").Authenticate()).Data;
			long before = GamePrefs.UserId;
			// A fresh object in the current scene. Unity's overloaded == reports it as null once
			// the scene reload has destroyed it, which is how the wait below sees the reload
			// happen.
			var sceneObject = new UnityEngine.GameObject("scene object");
			Assert.True(Wait(Auth.AuthenticateWithCredentials(credentials)).HasData);
			Assert.True(Boot.RunUntil(() => GamePrefs.UserId != before && sceneObject == null && GameLoader.Done));
			return credentials;
		}

		[Fact]
		public void HttpGetAndPostReturnTheBodyAndA404SetsError()
		{
			Boot.Context();
			var get = Done(new HttpGet(string.Format(GameSettings.UpsightApiUrl, GameSettings.UpsightApiKey, "evt")).AddParameter("s", "b1 get"));
			Assert.Null(get.error);
			Assert.Equal("b1 get", JSONObject.Parse(get.text).GetString("s"));
			// The token holds a space, & and =, so this checks that form values are escaped. The
			// server prefixes anonymous ids with A.
			var post = Done(new HttpPost(GameSettings.CreateAnonymousUrl, new Dictionary<string, string> { { "gc", GameSettings.GameCodeTelrilor }, { "ct", "tok en&=" } }));
			Assert.Null(post.error);
			Assert.StartsWith("A", JSONObject.Parse(post.text).GetObject("token").GetString("id"));
			var missing = Done(new HttpGet(Boot.ServerUrl + "/no/such/path"));
			Assert.Null(missing.text);
			Assert.Equal("The remote server returned an error: (404) Not Found. (ProtocolError)", missing.error);
		}

		[Fact]
		public void GzipReplyIsUnpacked()
		{
			Boot.Context();
			var http = new HttpGet(string.Format(GameSettings.UpsightApiUrl, GameSettings.UpsightApiKey, "evt")).AddParameter("s", "gzip");
			http.AddRequestHeader("Accept-Encoding", "gzip");
			Done(http);
			Assert.Null(http.error);
			Assert.Equal("ok", JSONObject.Parse(http.text).GetString("status"));
		}

		[Fact]
		public void Latin1ReplyIsDecodedByItsCharset()
		{
			Boot.Context();
			var http = new HttpGet(string.Format(GameSettings.UpsightApiUrl, GameSettings.UpsightApiKey, "evt")).AddParameter("s", "Grüße");
			// The server recodes the JSON to ISO-8859-1 and names that charset in Content-Type.
			// Since ü and ß exist in Latin-1, the text comes back equal only if the client decodes
			// by the declared charset rather than as UTF-8.
			http.AddRequestHeader("Accept-Charset", "iso-8859-1");
			Done(http);
			Assert.Equal("Grüße", JSONObject.Parse(http.text).GetString("s"));
		}

		[Fact]
		public void MultipartUploadArrivesWhole()
		{
			Boot.Context();
			byte[] ticketJson = Encoding.UTF8.GetBytes(new JSONObject().Add("game", GameSettings.GameCodeComplaints).Add("type", "other").ToString());
			var ticket = Done(new HttpPost(GameSettings.ComplaintsTicketUrl, ticketJson, "application/json"));
			int id = JSONObject.Parse(ticket.text).GetObject("ticket").GetInteger("id");
			string file = Path.Combine(Path.GetTempPath(), "b1-upload.bin");
			// i*7 cycles through every byte value, including CR, LF and non-ASCII bytes. The
			// server measures the part as Latin-1 text, one char per byte, so a size of 3000 means
			// no byte was lost or re-encoded.
			File.WriteAllBytes(file, Enumerable.Range(0, 3000).Select(i => (byte) (i * 7)).ToArray());
			// The note field becomes a part with no filename, which the server skips, so only the
			// file is counted.
			var upload = Done(new HttpMultipart(string.Format(GameSettings.ComplaintsAttachUrl, id), new[] { file }, new Dictionary<string, string> { { "note", "x" } }));
			Assert.Null(upload.error);
			JSONObject attachment = JSONObject.Parse(upload.text).GetObject("ticket").GetArray("attachments")[0].Obj;
			Assert.Equal("b1-upload.bin", attachment.GetString("name"));
			Assert.Equal(3000, attachment.GetInteger("size"));
		}

		[Fact]
		public void AnonymousAccountIsCreatedAtStartThenReusedWithNoCall()
		{
			Boot.Context();
			Credentials current = Auth.GetCurrentCredentials();
			Assert.Equal(SocialNetwork.Anonymous, current.Network);
			// At least one, because the incident count is not reset between tests.
			Assert.True(Incidents("anon_login") >= 1);
			var again = Auth.Authenticate(SocialNetwork.Anonymous);
			// Stored anonymous credentials are reused at once with no server call, so the result
			// is already complete.
			Assert.False(again.HasPendingResult);
			Assert.Contains(Boot.Get<ICredentialsDao>("credentialsDao").GetAll(SocialNetwork.Anonymous).Values, c => c.SameUser(again.Data));
			var created = Wait(Boot.Get<ITelrilorConnector>("telrilorConnector").Authenticate());
			Assert.IsType<AnonymousCredentials>(created.Data);
			Assert.Equal(GameSettings.AnonymousTokenSize, created.Data.Token.Length);
			Assert.NotEqual(current.SocialId, created.Data.SocialId);
		}

		[Fact]
		public void AnonymousServerErrorAndTransportFailureEndInErrorsAndIncidents()
		{
			Boot.Context();
			var connector = Boot.Get<ITelrilorConnector>("telrilorConnector");
			string code = Config.Instance.Get("game.code.telrilor"), url = Config.Instance.Get("server.url");
			try
			{
				Config.Instance.Set("game.code.telrilor", "nogame");
				Assert.Equal("Anonymous response error: 403: unknown game code nogame", Wait(connector.Authenticate()).Error);
				Assert.Equal(1, Incidents("anon_srv_err"));
				Config.Instance.Set("game.code.telrilor", code);
				// Nothing listens on port 1, so the request fails in transport rather than with a
				// server error.
				Config.Instance.Set("server.url", "http://127.0.0.1:1");
				Assert.StartsWith("Anonymous error: ", Wait(connector.Authenticate()).Error);
				Assert.Equal(1, Incidents("anon_http_err"));
			}
			finally
			{
				// Both settings are put back even when an assertion fails, since later tests read
				// the same config.
				Config.Instance.Set("game.code.telrilor", code);
				Config.Instance.Set("server.url", url);
			}
		}

		[Fact]
		public void LoginStoresTheSessionAndASecondUserSwitchesWithCachesAndTimersCleared()
		{
			Boot.Context();
			var auth = Auth;
			var events = new List<string>();
			UserChangedHandler inited = (s, e) => events.Add("inited"), changed = (s, e) => events.Add("changed");
			AuthenticationHandler done = (s, e) => events.Add("done " + e.Success);
			auth.UserInited += inited; auth.UserChanged += changed; auth.AuthenticationDone += done;
			try
			{
				long me = GamePrefs.UserId;
				Session old = auth.GetCurrentSession();
				// Logging in again with the same credentials finds the same server account but
				// gets a new random session token.
				Assert.True(Wait(auth.AuthenticateWithCredentials(auth.GetCurrentCredentials())).HasData);
				Assert.Equal(me, GamePrefs.UserId);
				Assert.NotEqual(old.Token, auth.GetCurrentSession().Token);
				// A login raises these events in this order, both for the same user and, below,
				// for a new one.
				Assert.Equal(new[] { "inited", "changed", "done True" }, events);

				var switches = Boot.Get<ISwitchDao>("switchDao");
				// A switch and a timer that belong to the old user, so the test can show that
				// switching clears them.
				switches.Insert("b3-old-user", true);
				var timers = Boot.Get<TimerManager>("timerManager");
				timers.Add(new Timer("b3-timer", DateTime.UtcNow.AddHours(1)));
				events.Clear();
				Credentials other = SwitchToNewAccount();
				Assert.Equal(other.SocialId, auth.GetCurrentCredentials().SocialId);
				Assert.Equal(GamePrefs.UserId, auth.GetCurrentSession().UserId);
				Assert.Null(switches.Get("b3-old-user"));
				Assert.False(timers.Exists("b3-timer"));
				Assert.Equal(new[] { "inited", "changed", "done True" }, events);
			}
			finally
			{
				auth.UserInited -= inited; auth.UserChanged -= changed; auth.AuthenticationDone -= done;
			}
		}

		[Fact]
		public void SessionInfoAndLogoutOfAnAnonymousUser()
		{
			Boot.Context();
			Session session = Auth.GetCurrentSession();
			Assert.Equal(GamePrefs.UserId, session.UserId);
			Assert.False(session.IsExpired());
			Assert.Equal(SocialNetwork.Anonymous, Auth.CurrentSocialNetwork);
			Auth.Logout();
			// Logging out an anonymous user is expected to keep the same session token.
			Assert.Equal(session.Token, Auth.GetCurrentSession().Token);
		}

		[Fact]
		public void DisablingTheCurrentUserFallsBackToAnotherStoredAccount()
		{
			Boot.Context();
			SwitchToNewAccount();
			int disabled = (int) GamePrefs.UserId;
			var credentials = Boot.Get<ICredentialsDao>("credentialsDao");
			// The account it falls back to has a session that ran out since it was last used.
			int fallback = credentials.GetAll(SocialNetwork.Anonymous).Keys.First(id => id != disabled);
			// The fallback account's stored session is made unusable, so the fallback must log in
			// again. The fresh, unexpired token checked below shows that it did.
			Boot.Get<ISessionDao>("sessionDao").Save(fallback, new Session(fallback, 0, "expired", -1));
			long before = Incidents("del_usr");
			AuthenticationEventArgs signedIn = null;
			AuthenticationHandler handler = (s, e) => signedIn = e;
			Auth.AuthenticationDone += handler;
			try
			{
				Auth.DisableCurrentUser();
				// Waits for both the sign-in event and the game reload after the disable.
				Assert.True(Boot.RunUntil(() => signedIn != null && GameLoader.Done));
			}
			finally
			{
				Auth.AuthenticationDone -= handler;
			}
			Assert.True(signedIn.Success);
			Assert.Equal(fallback, (int) GamePrefs.UserId);
			Assert.NotEqual("expired", Auth.GetCurrentSession().Token);
			Assert.False(Auth.GetCurrentSession().IsExpired());
			Assert.Null(credentials.Get(disabled));
			Assert.Equal(before + 1, Incidents("del_usr"));
		}

		[Fact]
		public void SupportTicketWithAttachmentIsUploadedToTheNewTicket()
		{
			Boot.Context();
			string file = Path.Combine(Path.GetTempPath(), "s15-log.txt");
			// This writes nine bytes. The server reports the part's length without the CRLF before
			// the next boundary, so the expected size is 9.
			File.WriteAllText(file, "log line\n");
			var log = new StringWriter();
			TextWriter console = Console.Out;
			// The server's reply is seen only in the console log, so Console output is captured
			// until the attach line appears and then restored.
			Console.SetOut(log);
			try
			{
				Boot.Get<ISupportService>("supportService").Submit(new SupportTicket { Email = "p@x", Type = SupportTicketType.IN_GAME, Description = "stuck", Attachment = file });
				Boot.RunUntil(() => log.ToString().Contains("Complaints attach returned"));
			}
			finally
			{
				Console.SetOut(console);
			}
			string reply = log.ToString().Split('\n').First(l => l.Contains("Complaints attach returned"));
			Assert.Contains("\"name\":\"s15-log.txt\",\"size\":9", reply);
		}

		[Fact]
		public void CurrentUserIsReadAndUpdated()
		{
			var auth = Auth;
			var users = Boot.Get<IUserService>("userService");
			var user = users.GetUser();
			Assert.Equal(GamePrefs.UserId, user.Id);
			// The user's TelrilorId must match the one the login session carries.
			Assert.Equal(auth.GetCurrentSession().TelrilorId, user.TelrilorId);
			user.TxCount += 2;
			users.UpdateUser(user);
			// Clearing the caches makes the next read come from storage, so an equal count shows
			// the update was written.
			Boot.Get<IPersistenceManager>("persistenceManager").ClearCaches();
			Assert.Equal(user.TxCount, users.GetUser().TxCount);
		}

		[Fact]
		public void StoredValuesSurviveANewDaoOverTheSameFile()
		{
			var auth = Auth;
			var support = Boot.Get<DaoSupport>("daoSupport");
			int me = (int) GamePrefs.UserId;
			Boot.Get<ISwitchDao>("switchDao").Insert("b4", true);
			// Each new DAO object starts without cached values, so each value read here comes from
			// the storage behind the shared DaoSupport.
			Assert.Equal(auth.GetCurrentCredentials().SocialId, new CredentialsDao { DaoSupport = support }.Get(me).SocialId);
			Assert.Equal(auth.GetCurrentSession().Token, new SessionDao { DaoSupport = support }.Get().Token);
			Assert.Equal(me, new UserDao { DaoSupport = support }.Get(me).Id);
			var switches = new SwitchDao { DaoSupport = support };
			Assert.True(switches.Get("b4"));
			switches.Delete("b4");
			// The delete must reach storage as well: a further new DAO finds nothing.
			Assert.Null(new SwitchDao { DaoSupport = support }.Get("b4"));
		}

		[Fact]
		public void WebPageStartSettingsAreLoggedWithoutTheirTokens()
		{
			var log = new StringWriter();
			TextWriter console = Console.Out;
			Console.SetOut(log);
			// Setting Raw logs the start settings. The console is captured to check that the user
			// id appears and that none of the three token values do.
			try { UnityWebVars.Instance.Raw = new Dictionary<string, object> { { "userId", 7L }, { "telrilorToken", "tt-secret" }, { "fbToken", "fb-secret" }, { "sk", "sk-secret" } }; }
			finally { Console.SetOut(console); }
			Assert.Contains("UserId=7,", log.ToString());
			Assert.DoesNotContain("-secret", log.ToString());
		}

		[Fact]
		public void CacheCredentialsDaoReportsNothingBeforeASave()
		{
			Boot.Context();
			var dao = new CacheCredentialsDao();
			// Assert.Empty throws on null, so a new cache DAO must give an empty collection, not
			// null, before anything is saved.
			Assert.Empty(dao.GetAll(SocialNetwork.Anonymous));
		}
	}
}
