/*
 * Exercises the switch service resolved from the booted engine. It checks how a switch's state is
 * chosen from local properties, stored values and settings definitions, and how locks decide
 * whether a locked switch is on. Helpers add definitions directly to the loaded switch settings
 * and build locks whose only date condition cannot pass yet. Tests that change shared state, such
 * as local properties, the platform, stored values or the user id, restore it in finally blocks so
 * later tests see the original values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Calnorex.Commons.Settings;
using Commons.Models.Locks;
using Commons.Models.Settings;
using Commons.Models.Settings.Matchers.Operators;
using Commons.Models.Stats;
using Commons.Models.Switches.Definitions;
using Commons.Preferences;
using Commons.Services.Locks;
using Commons.Services.Stats;
using Commons.Services.Switches;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>T5 switches (settings loaded at start, stored values, local properties) and the locks they rest on.</summary>
	[Collection("engine")]
	public class SwitchesTests
	{
		static SwitchService Switches()
		{
			return Boot.Get<SwitchService>("switchService");
		}

		/// <summary>
		/// Appends a definition to the settings object the service reads. Tests never remove a
		/// definition once added, so their names start with "test." to keep them apart from shipped
		/// switches.
		/// </summary>
		static void Define(string name, bool enabled, Lock lockObject = null)
		{
			SettingsModel.Instance.GetSettings<SwitchSettings>().Add(new SwitchDefinition(name, enabled, lockObject));
		}

		/// <summary>
		/// Builds a lock whose single date condition lies far in the future. CheckLock therefore
		/// fails until the id is unlocked early for the current user.
		/// </summary>
		static Lock FutureLock(int id)
		{
			var lockObject = new Lock(id);
			lockObject.UnlockConditions.Add(new DateUnlockCondition(new DateTime(2999, 1, 1, 0, 0, 0, DateTimeKind.Utc), null));
			return lockObject;
		}

		/// <summary>The device's local properties, read once from Data/local-properties.</summary>
		static Dictionary<string, string> LocalProps()
		{
			// Reads a property first so the dictionary exists before reflection takes it. The
			// returned object is the live store, so entries added to it override switch states
			// until they are removed.
			LocalProperties.GetStringProperty("any");
			return (Dictionary<string, string>) typeof(LocalProperties).GetField("properties", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		}

		[Fact]
		public void LocalPropertyWinsOverStoredValueAndStoredValueOverDefinition()
		{
			var switches = Switches();
			// Priority, traced: a definition alone gives UNLOCK. A stored false outranks it and
			// gives SERVER and off. A local "TRUE" outranks the stored value and gives LOCAL and
			// on.
			Define("test.order", true);
			Assert.Equal(SwitchDefined.UNLOCK, switches.GetState("test.order").Status);
			switches.Set("test.order", false);
			Assert.Equal(SwitchDefined.SERVER, switches.GetState("test.order").Status);
			Assert.False(switches.IsEnabled("test.order"));
			LocalProps()["test.order"] = "TRUE";
			try
			{
				Assert.Equal(SwitchDefined.LOCAL, switches.GetState("test.order").Status);
				Assert.True(switches.IsEnabled("test.order"));
			}
			finally
			{
				// Both overrides are undone in finally so the shared property store and stored
				// values stay clean for other tests, even when an assert fails.
				LocalProps().Remove("test.order");
				switches.UnSet("test.order");
			}
			// With both overrides gone, resolution falls back to the definition.
			Assert.Equal(SwitchDefined.UNLOCK, switches.GetState("test.order").Status);
		}

		[Fact]
		public void DisabledDefinitionIsOffAndUnknownNameIsNotFound()
		{
			var switches = Switches();
			Define("test.disabled", false);
			Assert.Equal(SwitchDefined.DISABLED, switches.GetState("test.disabled").Status);
			Assert.False(switches.IsEnabled("test.disabled"));
			// A name with no definition, stored value or local property reports NOTFOUND and
			// counts as off.
			Assert.Equal(SwitchDefined.NOTFOUND, switches.GetState("test.unknown").Status);
			Assert.False(switches.IsEnabled("test.unknown"));
		}

		/// <summary>The shipped file locks the Google+ switch to Android (an environment condition).</summary>
		[Fact]
		public void LockedDefinitionFollowsCheckLock()
		{
			var switches = Switches();
			// Off that platform the shipped lock's environment condition fails, so the state is
			// LOCK with enabled false. Setting Application.platform to Android makes the same lock
			// pass, and the original platform is put back afterwards.
			Assert.Equal(new SwitchState(SwitchDefined.LOCK, false), switches.GetState("social.adapters.googleplus"));
			RuntimePlatform platform = Application.platform;
			Application.platform = RuntimePlatform.Android;
			try
			{
				Assert.Equal(new SwitchState(SwitchDefined.LOCK, true), switches.GetState("social.adapters.googleplus"));
			}
			finally
			{
				Application.platform = platform;
			}
			Define("test.locked", true, FutureLock(9900));
			Assert.False(switches.IsEnabled("test.locked"));
			// Unlocking the lock's id through the lock service opens it early, and the switch
			// follows CheckLock to enabled.
			Boot.Get<ILockService>("lockService").Unlock(9900);
			Assert.True(switches.IsEnabled("test.locked"));
		}

		[Fact]
		public void SaveSwitchesReplacesEveryStoredValue()
		{
			var switches = Switches();
			switches.Set("test.saved.a", true);
			switches.Set("tracking.upsight", false);
			// SaveSwitches replaces the whole stored set. test.saved.a is absent from the new map,
			// so it becomes NOTFOUND. The second key was stored before and saved again, and GetAll
			// lists it only once.
			switches.SaveSwitches(new Dictionary<string, bool> { { "test.saved.b", false }, { "tracking.upsight", true } });
			Assert.Equal(SwitchDefined.NOTFOUND, switches.GetState("test.saved.a").Status);
			Assert.Equal(new SwitchState(SwitchDefined.SERVER, false), switches.GetState("test.saved.b"));
			var all = switches.GetAll().ToList();
			Assert.Contains("test.saved.b", all);
			Assert.Single(all, "tracking.upsight");
			// An empty map clears every stored value, so a switch that also has a definition drops
			// back to UNLOCK.
			switches.SaveSwitches(new Dictionary<string, bool>());
			Assert.Equal(SwitchDefined.UNLOCK, switches.GetState("tracking.upsight").Status);
		}

		[Fact]
		public void FailingConditionKeepsLockClosedUntilUnlockedForThatUser()
		{
			var locks = Boot.Get<ILockService>("lockService");
			// The current user id is kept so the finally block can restore it after switching to
			// another user.
			long user = GamePrefs.UserId;
			var lockObject = FutureLock(9901);
			Assert.False(locks.CheckLock(lockObject));
			// ValidateLock throws InvalidOperationException while the lock is closed.
			Assert.Throws<InvalidOperationException>(() => locks.ValidateLock(lockObject, "item", "harvest"));
			// Unlock records an early unlock for id 9901. After that CheckLock passes,
			// ValidateLock no longer throws, and GetEarlyUnlocks lists the id.
			locks.Unlock(9901);
			Assert.True(locks.CheckLock(lockObject));
			locks.ValidateLock(lockObject, "item", "harvest");
			Assert.Contains(9901, locks.GetEarlyUnlocks());
			// Early unlocks are kept per user, so the user with id user+1 sees the same lock
			// closed again.
			GamePrefs.UserId = user + 1;
			try
			{
				Assert.False(locks.CheckLock(lockObject));
			}
			finally
			{
				GamePrefs.UserId = user;
			}
		}

		/// <summary>Nested "or": one passing inner condition opens it; a clientSwitch condition reads the switch.</summary>
		[Fact]
		public void NestedOrPassesOnAnyInnerCondition()
		{
			var locks = Boot.Get<ILockService>("lockService");
			// An "or" nesting passes when any inner condition passes. The date condition never
			// does here, so the result follows the client switch alone.
			var nested = new NestedUnlockCondition("or");
			nested.UnlockConditions.Add(new DateUnlockCondition(new DateTime(2999, 1, 1, 0, 0, 0, DateTimeKind.Utc), null));
			nested.UnlockConditions.Add(new ClientSwitchUnlockCondition("test.nested"));
			var lockObject = new Lock(-1);
			lockObject.UnlockConditions.Add(nested);
			Assert.False(locks.CheckLock(lockObject));
			Switches().Set("test.nested", true);
			Assert.True(locks.CheckLock(lockObject));
			Switches().UnSet("test.nested");
		}

		/// <summary>A stats condition compares the signed-in user's stats, the level from XP included.</summary>
		[Fact]
		public void StatsConditionComparesTheUserStats()
		{
			var locks = Boot.Get<ILockService>("lockService");
			// Reads the current coin count so the Ge comparison sits exactly on its boundary: an
			// equal value passes and one more fails.
			int coins = Boot.Get<IUserStatsService>("userStatsService").GetStats().GetStat<IStat>(StatUnit.Coins).Value;
			var stats = new UserStatsUnlockCondition(OperatorType.Ge);
			stats.Values["coins"] = coins;
			// The XpLevel key compares the level derived from XP. A level of 1 is met by the
			// signed-in user, as the first CheckLock assert requires.
			stats.Values[UserStatsUnlockCondition.XpLevel] = 1;
			var lockObject = new Lock(-1);
			lockObject.UnlockConditions.Add(stats);
			Assert.True(locks.CheckLock(lockObject));
			stats.Values["coins"] = coins + 1;
			Assert.False(locks.CheckLock(lockObject));
		}
	}
}
