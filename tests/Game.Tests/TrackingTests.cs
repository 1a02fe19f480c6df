/*
 * Covers user stats kept per user id through the stats service and its DAO. It also covers action
 * runners that fill placeholders from a value map, analytics dimensions, referrer data,
 * user-information tracking and the data extractor's paths. Tests set GamePrefs.UserId to select a
 * user's stored stats; the constructor records the signed-in id and Dispose puts it back. Console
 * output is captured to read what the game logged, and coroutine-style runners are stepped to the
 * end synchronously.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Commons.Exceptions;
using Commons.Daos.Stats;
using Commons.Models.Actions;
using Commons.Models.Actions.Definitions;
using Commons.Models.Capabilities;
using Commons.Models.Definitions;
using Commons.Models.Referrer;
using Commons.Models.Stats;
using Commons.Models.TradeValues;
using Commons.Preferences;
using Commons.Services.Referrer;
using Commons.Services.Social;
using Commons.Services.Stats;
using Commons.Services.Upsight;
using Commons.Utils;
using Commons.Utils.Extractors;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>T1 user stats; T2 action runners, T3 analytics, T4 Upsight, T6 referrer, T7 placeholders.</summary>
	[Collection("engine")]
	public class TrackingTests : IDisposable
	{
		/// <summary>
		/// Id that is current when the instance is built. xUnit builds one instance per test, so
		/// Dispose restores this id after every test.
		/// </summary>
		readonly long signedIn;

		public TrackingTests()
		{
			Boot.Context();
			signedIn = GamePrefs.UserId;
		}

		/// <summary>Tests switch users by id; the signed-in user is current again afterwards.</summary>
		public void Dispose()
		{
			GamePrefs.UserId = signedIn;
		}

		/// <summary>
		/// Selects a user by id before returning the shared service. GetStats and UpdateStats then
		/// act on that user's stored stats, as the per-user asserts show.
		/// </summary>
		static UserStatsService Stats(long userId)
		{
			var service = Boot.Get<UserStatsService>("userStatsService");
			GamePrefs.UserId = userId;
			return service;
		}

		/// <summary>What the game logs (the stand-in Debug writes to the console) while act runs and
		/// until done says the log is complete.</summary>
		static string Logged(Action act, Func<string, bool> done = null)
		{
			var log = new StringWriter();
			var console = Console.Out;
			Console.SetOut(TextWriter.Synchronized(log));
			try
			{
				act();
				// When given, done is polled against the text logged so far, and RunUntil keeps
				// the engine going until it returns true. Console.Out is restored in finally
				// either way.
				if (done != null) Boot.RunUntil(() => done(log.ToString()));
			}
			finally
			{
				Console.SetOut(console);
			}
			return log.ToString();
		}

		static void Run(IEnumerator routine)
		{
			// Steps the enumerator until it ends and ignores yielded values, so a runner finishes
			// within the call.
			while (routine.MoveNext()) { }
		}

		[Fact]
		public void EarningXpRaisesLevelUpOncePerLevelGainedAndIsKeptPerUser()
		{
			var service = Stats(8001);
			var stats = service.GetStats();
			var levels = new List<int>();
			LevelUpHandler handler = (s, e) => levels.Add(e.Level.Num);
			service.LevelUp += handler;
			try
			{
				// Adding 260 XP and then 10 more raises LevelUp for level 2 and then level 3. The
				// handler is detached in finally so the shared service keeps no test handler.
				stats.GetStat<LeveledStat>(StatUnit.Xp).Add(260);
				service.UpdateStats(stats);
				stats.GetStat<LeveledStat>(StatUnit.Xp).Add(10);
				service.UpdateStats(stats);
			}
			finally
			{
				service.LevelUp -= handler;
			}
			Assert.Equal(new[] { 2, 3 }, levels);

			// User 8002 has its own stats with 0 XP, while 8001 keeps 270 XP and level 3. This
			// shows that stats are stored per user.
			GamePrefs.UserId = 8002;
			Assert.Equal(0, service.GetStats().GetStat<LeveledStat>(StatUnit.Xp).Value);
			GamePrefs.UserId = 8001;
			var xp = service.GetStats().GetStat<LeveledStat>(StatUnit.Xp);
			Assert.Equal(270, xp.Value);
			Assert.Equal(3, xp.GetLevel().Num);
		}

		[Fact]
		public void EnergyRefillsOneUnitPerIntervalUpToItsCapacity()
		{
			var service = Stats(8011);
			var stats = service.GetStats();
			var energy = stats.GetStat<TimeBasedStat>(StatUnit.Energy);
			// Taking 3 leaves 17, so energy starts at 20 here.
			energy.Substract(3);
			service.UpdateStats(stats);
			float delta = Time.deltaTime;
			// With deltaTime forced to 100 s, the fourth tick adds the first unit, and the refill
			// leaves Delta at 0. Twenty more ticks stop at the capacity of 20. The original
			// deltaTime is restored in finally.
			Time.deltaTime = 100;
			try
			{
				PlayerLoop.Tick(); PlayerLoop.Tick(); PlayerLoop.Tick();
				Assert.Equal(17, energy.Value);
				PlayerLoop.Tick();
				Assert.Equal(18, energy.Value);
				Assert.Equal(0, energy.Delta);
				for (int i = 0; i < 20; i++) PlayerLoop.Tick();
				Assert.Equal(20, energy.Value);
			}
			finally
			{
				Time.deltaTime = delta;
			}
		}

		[Fact]
		public void EnergyCatchesUpTheTimeAwayWhenLoaded()
		{
			var service = Stats(8021);
			var dao = Boot.Get<UserStatsDao>("userStatsDao");
			var definitions = Boot.Get<UserStatsDefinition>("userStatsDefinition").Definitions;
			var max = new SimpleStat(definitions.First(d => d.Unit == StatUnit.EnergyMax), 20);
			// The last update is set 3×300+10 s ago. A user stored at 5 gains 3 units to reach 8,
			// and the 10 s remainder is kept, so LastUpdate is about 10 s back and the next unit
			// is about 290 s away. A user stored at 19 caps at 20.
			DateTime away = DateTime.UtcNow.AddSeconds(-3 * 300 - 10);
			foreach (int value in new[] { 5, 19 })
			{
				// Ids are 8017 plus the stored value, giving 8022 for 5 and 8036 for 19.
				GamePrefs.UserId = 8017 + value;
				var stored = new UserStats();
				stored.AddStat(max);
				stored.AddStat(new TimeBasedStat((TimeBasedStatDefinition)definitions.First(d => d.Unit == StatUnit.Energy), value, max, away));
				dao.Update(stored);
			}
			GamePrefs.UserId = 8022;
			var energy = service.GetStats().GetStat<TimeBasedStat>(StatUnit.Energy);
			Assert.Equal(8, energy.Value);
			Assert.InRange((DateTime.UtcNow - energy.LastUpdate).TotalSeconds, 9, 12);
			Assert.InRange(energy.RemainingTime(), 288, 291);
			GamePrefs.UserId = 8036;
			Assert.Equal(20, service.GetStats().GetStat<TimeBasedStat>(StatUnit.Energy).Value);
		}

		[Fact]
		public void SubtractingBelowZeroIsRefusedAndApplyCommitsTheDelta()
		{
			var service = Stats(8031);
			var stats = service.GetStats();
			var coins = stats.GetStat<SimpleStat>(StatUnit.Coins);
			// An overdraw throws and leaves Delta untouched. Add records 5 as Delta against
			// Initial 500 until UpdateStats commits it, making Initial 505 and Delta 0, and the
			// DAO then holds 505.
			Assert.Throws<ArgumentException>(() => coins.Substract(coins.Value + 1));
			Assert.Equal(0, coins.Delta);
			coins.Add(5);
			Assert.Equal(5, coins.Delta);
			Assert.Equal(500, coins.Initial);
			service.UpdateStats(stats);
			Assert.Equal(0, coins.Delta);
			Assert.Equal(505, coins.Initial);
			Assert.Equal(505, Boot.Get<UserStatsDao>("userStatsDao").Get().GetStat<SimpleStat>(StatUnit.Coins).Value);
		}

		[Fact]
		public void DailyBonusGrowsOneDayAtATimeCyclesOverMaxDaysAndResets()
		{
			var service = Stats(8041);
			var stats = service.GetStats();
			var bonus = stats.GetStat<DailyBonusStat>(StatUnit.DailyBonus);
			Assert.Equal(1, bonus.CurrentDay);
			// Add accepts only one day at a time. Seven adds from day 1 give Value 8 but
			// CurrentDay 1, because days cycle over MaxDays 7. Six more adds reach day 7, whose
			// bonus unit is Credits. Reset returns to day 1, and the stored value becomes 1.
			Assert.Throws<ArgumentException>(() => bonus.Add(2));
			for (int i = 0; i < 7; i++) bonus.Add(1);
			service.UpdateStats(stats);
			Assert.Equal(8, bonus.Value);
			Assert.Equal(1, bonus.CurrentDay);
			Assert.Equal(7, bonus.MaxDays);
			Assert.Equal(50, ((UserStatTradeValue)bonus.Bonus).Delta);
			for (int i = 0; i < 6; i++) bonus.Add(1);
			Assert.Equal(7, bonus.CurrentDay);
			Assert.Equal(StatUnit.Credits, ((UserStatTradeValue)bonus.Bonus).Unit);
			bonus.Reset();
			Assert.Equal(1, bonus.CurrentDay);
			service.UpdateStats(stats);
			Assert.Equal(1, Boot.Get<UserStatsDao>("userStatsDao").Get().GetStat<DailyBonusStat>(StatUnit.DailyBonus).Value);
		}

		[Fact]
		public void ReferrerOffAndroidIsEmptyPlusThePlatform()
		{
			var referrer = Boot.Get<IReferrerService>("referrerService");
			// Off Android the service returns the shared EMPTY instance. The tracking map still
			// carries the platform name under "p", and the extractor gives the same map.
			Assert.Same(ReferrerData.EMPTY, referrer.GetReferrerData());
			var expected = new Dictionary<string, string> { { "c", "" }, { "t", "" }, { "r", "" }, { "p", "LinuxPlayer" } };
			Assert.Equal(expected, referrer.GetReferrerTrackingData());
			Assert.Equal(expected, TrackingReferrerDataExtractor.GetInstallTrackingData());

			var auth = Boot.Get<IAuthenticationService>("authenticationService");
			// Logging in is run until no result is pending. The captured log must then hold the
			// same map serialized as JSON.
			string log = Logged(() =>
			{
				var login = auth.AuthenticateWithCredentials(auth.GetCurrentCredentials());
				Boot.RunUntil(() => !login.HasPendingResult);
			});
			Assert.Contains("tracking:{\"c\":\"\",\"t\":\"\",\"r\":\"\",\"p\":\"LinuxPlayer\"}", log);
		}

		[Fact]
		public void GameAnalyticsRunnerSendsTheEventWithFilledPlaceholders()
		{
			var runner = Boot.Get<IActionRunner>("gameAnalyticsActionRunner");
			var values = new Dictionary<string, object> { { "Amount", 3 }, { "Crop", new ItemDefinition(12, "Corn") } };
			GA.Recorded.Clear();
			// Placeholders are filled by path from the value map: {amount} from "Amount" and
			// {crop.name} from the item's name. The second action's {sold} has no value in the
			// map, and only the first action leaves a recorded entry.
			Run(runner.Execute(new ActionDefinition("harvest", "ga", "event", value: "{amount}", label: "Harvest:{crop.name}"), values));
			Run(runner.Execute(new ActionDefinition("sold", "ga", "event-nonzero", value: "{sold}", label: "Sold:{crop.name}"), values));
			Assert.Equal(new[] { "Design.NewEvent Harvest:Corn 3" }, GA.Recorded);
		}

		[Fact]
		public void GooglePlayRunnerUnlocksTheAchievementNamedWithFilledPlaceholders()
		{
			Boot.Context();
			var runner = Boot.Get<IActionRunner>("googlePlayActionRunner");
			var action = new ActionDefinition("levelUp", "googleplay", "achievement", action: "level_{level.num}");
			// {level.num} reads Num from the LevelDefinition under "Level", so the achievement
			// name in the log is level_5.
			var values = new Dictionary<string, object> { { "Level", new LevelDefinition(5, 1000) } };
			string log = Logged(() => Run(runner.Execute(action, values)));
			Assert.Contains("Achieve level_5 with", log);
		}

		[Fact]
		public void LevelUpChangesTheLevelDimension()
		{
			var dimensions = Boot.Get<IGADimensionsProvider>("gaDimensionsProvider");
			var service = Stats(8051);
			var stats = service.GetStats();
			GA.Recorded.Clear();
			// Index 3 of the provided dimensions holds the level. Adding 100 XP moves the user
			// from level 1 to level 2, which raises Changed once and records the new level.
			Assert.Equal("1", dimensions.Provide()[3]);
			int changed = 0;
			GADimensionChangeDelegate handler = (s, e) => changed++;
			dimensions.Changed += handler;
			try
			{
				stats.GetStat<LeveledStat>(StatUnit.Xp).Add(100);
				service.UpdateStats(stats);
			}
			finally
			{
				dimensions.Changed -= handler;
			}
			Assert.Equal(1, changed);
			Assert.Equal("2", dimensions.Provide()[3]);
			Assert.Contains("SettingsGA.SetCustomArea Level 2", GA.Recorded);
		}

		[Fact]
		public void AgeDimensionBucketsAges()
		{
			var age = Boot.Get<GAAgeDimensionProvider>("gaAgeDimensionProvider");
			// Boundaries, traced: 12 falls in 0-12, 13 starts 13-19, and later buckets span ten
			// years, such as 20-29 and 60-69.
			Assert.Equal("0-12", age.MapAge(12));
			Assert.Equal("13-19", age.MapAge(13));
			Assert.Equal("20-29", age.MapAge(25));
			Assert.Equal("60-69", age.MapAge(69));
		}

		[Fact]
		public void UpsightUserInformationCarriesBirthYearAndGender()
		{
			var upsight = Boot.Get<UpsightService>("upsightService");
			// Logged waits until the send reports success or failure, so the request with the
			// birth year in b and the gender in g is already in the log.
			string log = Logged(() => upsight.TrackUserInformation(4242, 1990, SocialNetworking.Gender.Female, null),
				l => l.Contains("Sending track successfull") || l.Contains("Sending track failed"));
			Assert.Contains("/upsight/farm-upsight/cpu/?", log);
			Assert.Contains("b=1990", log);
			Assert.Contains("g=f", log);
			Assert.Contains("Sending track successfull", log);
		}

		[Fact]
		public void DataExtractorFollowsAttributeAndCapabilityPaths()
		{
			var extractor = DataExtractor.GetDefault();
			var item = new ItemDefinition(12, "Corn");
			item.AddCapability(new Stockable("barn", false));
			var values = new Dictionary<string, object> { { "Order", new Dictionary<string, object> { { "Item", item } } } };
			// Paths, traced: {order.item.name} walks the nested maps and then reads the item's
			// name. "(stockable.storage)" reads an attribute of a capability. A missing capability
			// or key gives null rather than throwing, while text after the closing brace raises
			// InvalidPathException.
			Assert.Equal("Corn", extractor.GetValue("{order.item.name}", values));
			Assert.Equal("barn", extractor.GetValue("{order.item}(stockable.storage)", values));
			Assert.Null(extractor.GetValue("{order.item}(taggable.tags)", values));
			Assert.Null(extractor.GetValue("{order.missing.name}", values));
			Assert.Throws<InvalidPathException>(() => extractor.GetValuePath("{order}.x"));
		}
	}
}
