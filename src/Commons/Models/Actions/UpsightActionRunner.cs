/*
 * Reports installs, referrers, custom events and purchases to UpsightService. Once Init has run
 * with the service enabled, it also sends a page request every 30 seconds while a user ID exists.
 * Execute waits frame by frame until a user ID is stored, then dispatches on the action name to
 * plain methods that send at once. Every call passes the stored user ID, and all but the referrer
 * also put it into a JSON extra-data object. SendEvent enriches that object with stats, paying
 * status, network and the action's own data pairs.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Commons.Events;
using Commons.Models.Actions.Definitions;
using Commons.Models.Billing;
using Commons.Models.Social;
using Commons.Models.Stats;
using Commons.Models.Users;
using Commons.Native;
using Commons.Preferences;
using Commons.Services.Social;
using Commons.Services.Stats;
using Commons.Services.Unity;
using Commons.Services.Upsight;
using Commons.Services.Users;
using Commons.Utils;

using Calnorex.Commons.Daemons;

using UnityEngine;

namespace Commons.Models.Actions
{
	/// <summary>
	/// Logic concerning the upsight analytics.
	/// This action should be able to track many types of events
	/// </summary>
	public class UpsightActionRunner : ActionRunner, IDaemon
	{
		/// <summary>
		/// Unknown or null names are ignored, but only after the wait for a user ID.
		/// </summary>
		private static readonly Dictionary<string, int> actions = new Dictionary<string, int>(5) {
			{ "install", 0 },
			{ "referrer", 1 },
			{ "event", 2 },
			{ "event-nonzero", 3 },
			{ "billing", 4 }
		};

		public UpsightService UpsightService { protected get; set; }
		public IAuthenticationService AuthenticationService { protected get; set; }
		public ICoroutineRunner CoroutineRunner { protected get; set; }
		public IUserStatsService UserStatsService { protected get; set; }
		public IUserService UserService { protected get; set; }
		public INativeAccess NativeAccess { protected get; set; }
		/// <summary>
		/// Set to Ready in the constructor; none of the daemon methods here change it.
		/// </summary>
		public DaemonState State { get; private set; }

		public UpsightActionRunner() : base()
		{
			State = DaemonState.Ready;
		}

		public void Init()
		{
			// When the service is disabled, neither the user information nor the keep-alive loop
			// is started.
			if (!UpsightService.IsEnabled())
			{
				return;
			}

			if (GamePrefs.UserId > 0)
			{
				var credentials = AuthenticationService.GetCurrentCredentials();
				if (credentials != null)
				{
					SendUserInformation(credentials);
				}
			}

			// KeepAlive never ends, so each call to Init hands the runner another endless
			// 30-second loop.
			CoroutineRunner.Execute(KeepAlive());
		}

		private IEnumerator KeepAlive()
		{
			while (true)
			{
				// The check is repeated on every pass, so requests start once a user ID appears
				// and pause while it is 0 or below.
				if (GamePrefs.UserId > 0)
				{
					var data = new JSONObject();
					data.Add("userId", GamePrefs.UserId);
					UpsightService.TrackPageRequest(GamePrefs.UserId, data);
				}
				yield return new WaitForSeconds(30);
			}
		}

		public void OnAuthenticationDone(object sender, AuthenticationEventArgs e)
		{
			// Only a successful authentication is reported, using the credentials carried by the
			// event.
			if (e.Success)
			{
				SendUserInformation(e.Credentials);
			}
		}

		#region Daemon
		public void Start()
		{
		}

		public void Pause()
		{ }

		public void Resume()
		{ }

		public void Stop()
		{ }

		public void OnApplicationPause()
		{ }

		public void OnApplicationResume()
		{ }
		#endregion

		public override IEnumerator Execute(ActionDefinition action, Dictionary<string, object> values = null)
		{
			// Wait until the user is created
			while (GamePrefs.UserId == 0)
			{
				// Yielding null resumes on the next frame. The loop tests only for exactly 0, so a
				// negative ID also ends the wait.
				yield return null;
			}

			int actionType;
			if (action.Name != null && actions.TryGetValue(action.Name, out actionType))
			{
				switch (actionType)
				{
					// The senders are ordinary methods, so each runs fully within the step that
					// reaches it and yields nothing.
					case 0: SendInstall(action, values); break;
					case 1: SendReferrer(action, values); break;
					case 2: SendEvent(action, values, false); break;
					case 3: SendEvent(action, values, true); break;
					case 4: SendTransaction(action, values); break;
					default: break;
				}
			}
		}

		protected void SendUserInformation(Credentials cred)
		{
			var extraData = new JSONObject();
			extraData.Add("userId", GamePrefs.UserId);

			// An unknown birthday is sent as year 0.
			UpsightService.TrackUserInformation(GamePrefs.UserId,
				cred.Birthday == null ? 0 : cred.Birthday.Value.Year,
				cred.Gender,
				extraData);
		}

		protected void SendInstall(ActionDefinition action, Dictionary<string, object> values)
		{
			// Without an advertising ID, an empty string is sent in its place.
			var advertisingDeviceId = NativeAccess.HasAdvertisingDeviceId ? NativeAccess.AdvertisingDeviceId : string.Empty;
			var extraData = new JSONObject();
			extraData.Add("userId", GamePrefs.UserId);

			UpsightService.TrackInstall(GamePrefs.UserId, advertisingDeviceId, extraData);
		}

		protected void SendReferrer(ActionDefinition action, Dictionary<string, object> values)
		{
			var advertisingDeviceId = NativeAccess.HasAdvertisingDeviceId ? NativeAccess.AdvertisingDeviceId : string.Empty;
			var category = Map(action.Category, values);
			var evt = Map(action.Action, values);
			var label = Map(action.Label, values);

			// No extra data is built here; null is passed instead.
			UpsightService.TrackThirdParty(GamePrefs.UserId, advertisingDeviceId, category, evt, label, null);
		}

		protected void SendEvent(ActionDefinition action, Dictionary<string, object> values, bool ignoreZero)
		{
			var numValue = Map(action.Value, values);
			// Every non-digit is removed before parsing, so "1,250 coins" becomes 1250 and "-5"
			// counts as 5. Text with no digits, or with more digits than an int holds, gives 0.
			var rx = new Regex(@"\D");
			var numValueStr = rx.Replace(numValue, string.Empty);
			var value = 0;

			if (!int.TryParse(numValueStr, out value))
			{
				value = 0;
			}

			// The zero check comes before the other field mappings and service lookups, so a
			// skipped event costs only the value parse.
			if (ignoreZero && value == 0)
			{
				return;
			}

			var label = Map(action.Label, values);
			var category = Map(action.Category, values);
			var evt = Map(action.Action, values);
			var level = Map(action.O1, values);

			var stats = UserStatsService.GetStats();
			// The XP level is 0 when there are no stats, and it is sent as a string.
			var xp = stats != null ? stats.GetStat<LeveledStat>(StatUnit.Xp).GetLevel().Num : 0;
			var user = UserService.GetUser();
			var credentials = AuthenticationService.GetCurrentCredentials();

			var extraData = new JSONObject();
			extraData.Add("userId", GamePrefs.UserId);
			if (stats != null)
			{
				extraData.Add("coins", stats.GetStat<SimpleStat>(StatUnit.Coins).Value.ToString());
				extraData.Add("credits", stats.GetStat<SimpleStat>(StatUnit.Credits).Value.ToString());
			}
			if (user != null)
			{
				// A user with at least one recorded transaction is tagged "paying".
				extraData.Add("iap", user.TxCount > 0 ? "paying" : "non-paying");
			}
			if (credentials != null)
			{
				extraData.Add("network", credentials.Network.Name);
			}
			// Both the key and the value of each pair in action.Data are mapped, and the pairs are
			// added after the built-in fields.
			if (action.Data != null)
			{
				foreach (var kv in action.Data)
				{
					var key = Map(kv.Key, values);
					var valueStr = Map(kv.Value, values);
					extraData.Add(key, valueStr);
				}
			}

			UpsightService.TrackEvent(GamePrefs.UserId, label, category, evt, level, value, xp.ToString(), extraData);
		}

		protected void SendTransaction(ActionDefinition action, Dictionary<string, object> values = null)
		{
			// A missing values dictionary or a missing order is logged as a warning and nothing is
			// tracked.
			if (values == null)
			{
				Debug.LogWarning("Cannot track transaction. Missing values");
				return;
			}

			var order = dataExtractor.GetValue<Services.Billing.BillingOrder>(action.Value, values);
			if (order == null)
			{
				Debug.LogWarning("Cannot track transaction. Missing order");
				return;
			}

			var product = order.Product;
			var category = Map(action.Category, values);
			var store = Map(action.Action, values);
			var evt = Map(action.Label, values);

			var extraData = new JSONObject();
			extraData.Add("userId", GamePrefs.UserId);
			extraData.Add("store", store);
			extraData.Add("price", product.PriceInCents);
			extraData.Add("exchangeUSD", product.ExchangeUSD);
			extraData.Add("currency", product.Currency);
			extraData.Add("transactionId", order.OrderId);

			// The price in cents is scaled by ExchangeUSD and truncated by the int cast. With 499
			// cents and a rate of 0.9 the product is 449.1, so 449 is sent.
			var value = (int) (product.PriceInCents * product.ExchangeUSD);
			UpsightService.TrackTransaction(GamePrefs.UserId, value, "direct", evt, null, null, extraData);
		}
	}
}
