/*
 * Resolves feature switches by precedence. A local property wins first, then a value stored
 * through the switch DAO, then the definition in switch settings, whose lock is checked by the
 * lock service. Set, UnSet and SaveSwitches change only the stored layer, so they never override a
 * local property.
 */
using System.Collections.Generic;
using System.Linq;
using Commons.Daos.Switches;
using Commons.Models.Settings;
using Commons.Models.Switches.Definitions;
using Commons.Services.Locks;
using Calnorex.Commons.Settings;

namespace Commons.Services.Switches
{
	public class SwitchService : ISwitchService, Calnorex.Commons.Services.Switches.ISwitchService
	{
		public ISwitchDao SwitchDao { protected get; set; }

		public ILockService LockService { protected get; set; }

		public void Init()
		{
		}

		public bool IsEnabled(string name)
		{
			SwitchState state = GetState(name);
			return state.Value;
		}

		public SwitchState GetState(string name)
		{
			// Each source yields null when it has no value, which passes the lookup on to the next
			// source.
			bool? localValue = LocalProperties.GetBoolProperty(name);
			if (localValue.HasValue)
			{
				return new SwitchState(SwitchDefined.LOCAL, localValue.Value);
			}
			localValue = SwitchDao.Get(name);
			if (localValue.HasValue)
			{
				return new SwitchState(SwitchDefined.SERVER, localValue.Value);
			}
			var settings = SettingsModel.Instance.GetSettings<SwitchSettings>();
			SwitchDefinition def = settings.GetSwithByName(name);
			if (def == null)
			{
				// An unknown name resolves to false, so IsEnabled treats it as off.
				return new SwitchState(SwitchDefined.NOTFOUND, false);
			}
			if (!def.Enabled)
			{
				return new SwitchState(SwitchDefined.DISABLED, false);
			}
			// With no lock or no unlock conditions, the switch counts as unlocked without calling
			// the lock service.
			if (def.Lock == null || def.Lock.UnlockConditions == null || def.Lock.UnlockConditions.Count == 0)
			{
				return new SwitchState(SwitchDefined.UNLOCK, true);
			}
			bool isUnlocked = LockService.CheckLock(def.Lock);
			return new SwitchState(SwitchDefined.LOCK, isUnlocked);
		}

		public IEnumerable<string> GetAll()
		{
			var settings = SettingsModel.Instance.GetSettings<SwitchSettings>();
			// Union drops names found in both sources, and the List copy runs the lazy union at
			// once.
			return new List<string>(SwitchDao.GetAll().Union(settings.Keys));
		}

		public void Set(string name, bool value)
		{
			SwitchDao.Insert(name, value);
		}

		public void UnSet(string name)
		{
			SwitchDao.Delete(name);
		}

		public void SaveSwitches(Dictionary<string, bool> switches)
		{
			// Stored switches not in the dictionary are deleted, so those names fall back to local
			// or settings values.
			SwitchDao.DeleteAll();
			foreach (KeyValuePair<string, bool> switchInfo in switches)
			{
				SwitchDao.Insert(switchInfo.Key, switchInfo.Value);
			}
		}
	}
}
