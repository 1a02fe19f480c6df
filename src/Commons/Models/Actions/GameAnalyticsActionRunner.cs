/*
 * Forwards game actions to the GameAnalytics SDK (the GA API) as error logs, design events, page
 * views and business events, and keeps the SDK's user settings in step with the player. Init sets
 * up the user profile, a hashed custom user ID and a level-based custom area, and the event
 * handlers refresh these later. Execute picks a sender from the action name and drains the
 * sender's iterator. Each sender is an iterator method, so its body runs only while Execute is
 * being stepped, not when the sender is first called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using Commons.Events;
using Commons.Models.Actions.Definitions;
using Commons.Models.Social;
using Commons.Models.Stats;
using Commons.Services.Billing;
using Commons.Services.Social;
using Commons.Services.Stats;

using Debug = UnityEngine.Debug;

namespace Commons.Models.Actions
{
	public class GameAnalyticsActionRunner : ActionRunner, IDisposable
	{
		/// <summary>
		/// Maps each accepted action name to the case number used in Execute's switch; any other
		/// name, or a null name, makes Execute finish without sending anything.
		/// </summary>
		private static readonly Dictionary<string, int> actions = new Dictionary<string, int>(5) {
			{ "log", 0 },
			{ "event", 1 },
			{ "event-nonzero", 2 },
			{ "billing", 3 },
			{ "view", 4 }
		};

		public IUserStatsService UserStatsService;
		public IAuthenticationService AuthenticationService;


		public void Init()
		{
			// Profile, ID and area are set up only once a positive user ID is stored; the build
			// version is set in every case.
			if (Preferences.GamePrefs.UserId > 0)
			{
				var credentials = AuthenticationService.GetCurrentCredentials();
				SetUser(credentials);
				SetCustomUserID(Preferences.GamePrefs.UserId);
				SetCustomArea(GetXPLevel());
			}
			var native = new Native.NativeAccess();
			GA.SettingsGA.Build = native.Version;
		}

		protected void SetCustomArea(int level)
		{
			// Level 0, which GetXPLevel also returns when there are no stats, becomes "none";
			// level 7 becomes "Level 7".
			var customArea = level != 0 ? string.Format("Level {0}", level) : "none";
			GA.SettingsGA.SetCustomArea(customArea);
		}

		protected void SetCustomUserID(long userId)
		{
			// An ID of 0 is refused with an error log, and the custom ID the SDK already has is
			// left unchanged.
			if (userId == 0)
			{
				Debug.LogErrorFormat("GameAnalytics: Cannot set invalid userId 0");
				return;
			}

			var customUserId = ComputeCustomUserId(userId);
			GA.SettingsGA.SetCustomUserID(customUserId);
		}

		/// <summary>
		/// Hashes the eight bytes BitConverter produces for the ID, in the machine's byte order,
		/// with SHA-1. The 20-byte digest is written as 40 uppercase hex digits, dropping the
		/// dashes that BitConverter.ToString puts between bytes. Both the raw ID and the hash go to
		/// the log.
		/// </summary>
		private static string ComputeCustomUserId(long userId)
		{
			var sha1 = new SHA1CryptoServiceProvider();
			var userIdBytes = BitConverter.GetBytes(userId);
			var data = sha1.ComputeHash(userIdBytes);
			var customUserId = BitConverter.ToString(data).Replace("-", string.Empty);

			Debug.LogFormat("GameAnalytics: Setting custom UserID {0} for user {1}", customUserId, userId);
			return customUserId;
		}

		protected void SetUser(Credentials cred)
		{
			if (cred == null)
			{
				Debug.Log("Null Credentials");
				return;
			}

			// Skip anonymous
			if (cred.Network == SocialNetwork.Anonymous)
			{
				return;
			}

			// Any gender other than Male or Female stays Unknown, and a missing birthday is sent
			// as a null birth year.
			var gender = GA_User.Gender.Unknown;
			switch (cred.Gender)
			{
				case SocialNetworking.Gender.Male: gender = GA_User.Gender.Male; break;
				case SocialNetworking.Gender.Female: gender = GA_User.Gender.Female; break;
				default: break;
			}

			int? birthYear = cred.Birthday != null ? cred.Birthday.Value.Year : (int?)null;
			GA.API.User.NewUser(gender, birthYear);
		}

		protected int GetXPLevel()
		{
			var userStats = UserStatsService.GetStats();
			if (userStats == null)
			{
				return 0;
			}

			var stat = userStats.GetStat<LeveledStat>(StatUnit.Xp);
			return stat.GetLevel().Num;
		}

		public void OnLevelUp(object sender, LevelUpEventArgs e)
		{
			SetCustomArea(e.Level.Num);
		}

		/// <summary>
		/// A changed user gets a new hashed ID, and the area is recomputed from the current stats
		/// rather than taken from the event.
		/// </summary>
		public void OnUserChanged(object sender, UserChangedEventArgs e)
		{
			SetCustomUserID(e.UserId);
			SetCustomArea(GetXPLevel());
		}

		public void OnAuthenticationDone(object sender, AuthenticationEventArgs e)
		{
			if (e.Success)
			{
				SetUser(e.Credentials);
			}
		}

		public override IEnumerator Execute(ActionDefinition action, Dictionary<string, object> values = null)
		{
			IEnumerator trackEnum = null;

			int actionType;
			if (action.Name != null && actions.TryGetValue(action.Name, out actionType))
			{
				switch (actionType)
				{
					case 0: trackEnum = SendLog(action, values); break;
					case 1: trackEnum = SendEvent(action, values, false); break;
					case 2: trackEnum = SendEvent(action, values, true); break;
					case 3: trackEnum = SendTransaction(action, values); break;
					case 4: trackEnum = SendView(action, values); break;
					default: break;
				}
			}

			// Forwarding every value the sender yields lets a caller wait on Execute exactly as it
			// would on the sender.
			if (trackEnum != null)
			{
				while (trackEnum.MoveNext())
				{
					yield return trackEnum.Current;
				}
			}
		}

		protected IEnumerator SendLog(ActionDefinition action, Dictionary<string, object> values)
		{
			var message = Map(action.Label, values);
			var logLevelStr = Map(action.Category, values);

			GA_Error.SeverityType logLevel = GA_Error.SeverityType.info;
			try
			{
				// Matching ignores case, so "Warning" and "warning" both parse. A null or
				// unmatched name throws an ArgumentException (ArgumentNullException derives from
				// it), which is logged and ends the sender before anything is sent.
				logLevel = (GA_Error.SeverityType)Enum.Parse(typeof(GA_Error.SeverityType), logLevelStr, ignoreCase: true);
			}
			catch (ArgumentException)
			{
				Debug.LogErrorFormat("GameAnalyticsActionRunner: Cannot find {0} in SeverityType", logLevelStr);
				yield break;
			}

			GA.API.Error.NewEvent(logLevel, message);
		}

		protected IEnumerator SendEvent(ActionDefinition action, Dictionary<string, object> values, bool ignoreZero)
		{
			var evtData = Map(action, values);
			// With ignoreZero set, a value of 0 is dropped. That includes a Value that failed to
			// parse, since Map leaves such values at 0. Only the label and the value reach the
			// SDK.
			if (ignoreZero && evtData.Value == 0)
			{
				yield break;
			}

			GA.API.Design.NewEvent(evtData.Label, evtData.Value);
		}

		protected IEnumerator SendView(ActionDefinition action, Dictionary<string, object> values)
		{
			var evtData = Map(action, values);
			// Slashes in the label become colons, so "menu/shop" is sent as the design event
			// "menu:shop".
			var page = evtData.Label.Replace("/", ":");

			GA.API.Design.NewEvent(page, evtData.Value);
			yield break;
		}

		protected IEnumerator SendTransaction(ActionDefinition action, Dictionary<string, object> values = null)
		{
			// A missing values dictionary or a missing order is logged as a warning and ends the
			// sender without tracking anything.
			if (values == null)
			{
				Debug.LogWarning("Cannot track transaction. Missing values");
				yield break;
			}

			var order = dataExtractor.GetValue<BillingOrder>(action.Value, values);
			if (order == null)
			{
				Debug.LogWarning("Cannot track transaction. Missing order");
				yield break;
			}

			var product = order.Product;
			var evt = Map(action.Label, values);
			// The event is named "Billing:" plus the mapped label, and the price in cents is cast
			// to int for the SDK.
			GA.API.Business.NewEvent("Billing:" + evt, product.Currency, (int)product.PriceInCents);
		}

		/// <summary>
		/// Runs all four definition fields through the inherited string Map. A Value that is not a
		/// whole number, such as "abc" or "1.5", leaves the value at 0, while "42" gives 42.
		/// </summary>
		protected GAEventData Map(ActionDefinition def, Dictionary<string, object> values = null)
		{
			var category = Map(def.Category, values);
			var evt = Map(def.Action, values);
			var label = Map(def.Label, values);
			var numValue = Map(def.Value, values);
			var value = 0L;
			long.TryParse(numValue, out value);

			return new GAEventData(category, evt, label, value);
		}

		public void Dispose()
		{
		}
	}
}
