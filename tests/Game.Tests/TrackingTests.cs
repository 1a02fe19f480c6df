using System;
using System.Collections.Generic;
using Commons.Daos.Stats;
using Commons.Models.Referrer;
using Commons.Models.Stats;
using Commons.Preferences;
using Commons.Services.Referrer;
using Commons.Services.Stats;
using Commons.Utils;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>T1 user stats; T2 action runners, T3 analytics, T4 Upsight, T6 referrer, T7 placeholders.</summary>
	[Collection("engine")]
	public class TrackingTests
	{
		static UserStatsService Stats(long userId)
		{
			var service = Boot.Get<UserStatsService>("userStatsService");
			GamePrefs.UserId = userId;
			return service;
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
			energy.Substract(3);
			service.UpdateStats(stats);
			float delta = Time.deltaTime;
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
			long away = DateTime.UtcNow.AddSeconds(-3 * 300 - 10).Ticks;
			PlayerPrefs.SetString("userStats.8022", "energy_max=20;energy=5@" + away + ";");
			PlayerPrefs.SetString("userStats.8023", "energy_max=20;energy=19@" + away + ";");
			GamePrefs.UserId = 8022;
			var energy = service.GetStats().GetStat<TimeBasedStat>(StatUnit.Energy);
			Assert.Equal(8, energy.Value);
			Assert.InRange((DateTime.UtcNow - energy.LastUpdate).TotalSeconds, 9, 12);
			GamePrefs.UserId = 8023;
			Assert.Equal(20, service.GetStats().GetStat<TimeBasedStat>(StatUnit.Energy).Value);
		}

		[Fact]
		public void SubtractingBelowZeroIsRefusedAndApplyCommitsTheDelta()
		{
			var service = Stats(8031);
			var stats = service.GetStats();
			var coins = stats.GetStat<SimpleStat>(StatUnit.Coins);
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
		public void ReferrerOffAndroidIsEmptyPlusThePlatform()
		{
			var referrer = Boot.Get<IReferrerService>("referrerService");
			Assert.Same(ReferrerData.EMPTY, referrer.GetReferrerData());
			var expected = new Dictionary<string, string> { { "c", "" }, { "t", "" }, { "r", "" }, { "p", "LinuxPlayer" } };
			Assert.Equal(expected, referrer.GetReferrerTrackingData());
			Assert.Equal(expected, TrackingReferrerDataExtractor.GetInstallTrackingData());
		}
	}
}
