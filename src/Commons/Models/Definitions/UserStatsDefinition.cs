using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Commons.Injector.Dtos;
using Commons.Models.Stats;
using Commons.Models.TradeValues;
using Commons.Resource;
using Commons.Utils;

namespace Commons.Models.Definitions {
	/// <summary>
	/// The definitions of a user's stats, read once from the key list Data/stats (the form of
	/// Data/config). A key named after a unit gives that stat's initial value. "unit.levels" (the
	/// value each level requires, comma separated) makes it leveled; "unit.interval" (seconds) with
	/// "unit.capacity" (the unit whose value caps it) makes it time based; "unit.bonuses" (one
	/// "unit:amount" per day, comma separated) makes it a daily bonus. Stats are built in file
	/// order, so a capacity comes before the stat it caps.
	/// </summary>
	public class UserStatsDefinition {
		public const string Path = "Data/stats";

		private readonly List<IStatDefinition> definitions = new List<IStatDefinition>();

		public UserStatsDefinition() {
			ProfileDto dto;
			using (StringReader reader = new StringReader(ResourceLoader.LoadText(Path))) {
				dto = (ProfileDto)new XmlSerializer(typeof(ProfileDto)).Deserialize(reader);
			}
			var keys = new Dictionary<string, string>();
			foreach (ProfileKeyDto key in dto.Objects) {
				keys[key.Name] = key.Value;
			}
			foreach (ProfileKeyDto key in dto.Objects) {
				StatUnit unit = StatUnit.GetByName(key.Name);
				if (unit == null) {
					continue;
				}
				int initial = int.Parse(key.Value);
				string levels, interval, bonuses;
				if (keys.TryGetValue(key.Name + ".levels", out levels)) {
					definitions.Add(new LeveledStatDefinition(unit, initial, Array.ConvertAll(levels.Split(','), int.Parse)));
				} else if (keys.TryGetValue(key.Name + ".interval", out interval)) {
					definitions.Add(new TimeBasedStatDefinition(unit, initial, int.Parse(interval), StatUnit.GetByName(keys[key.Name + ".capacity"])));
				} else if (keys.TryGetValue(key.Name + ".bonuses", out bonuses)) {
					definitions.Add(new DailyBonusStatDefinition(unit, initial, Array.ConvertAll(bonuses.Split(','), ParseBonus)));
				} else {
					definitions.Add(new SimpleStatDefinition(unit, initial));
				}
			}
		}

		/// <summary>
		/// "coins:50" gives 50 coins.
		/// </summary>
		private static ITradeValue ParseBonus(string bonus) {
			string[] parts = bonus.Split(':');
			return new UserStatTradeValue(StatUnit.GetByName(parts[0]), int.Parse(parts[1]));
		}

		public IList<IStatDefinition> Definitions {
			get { return definitions; }
		}

		/// <summary>
		/// Builds the stats from stored values and last update times; a unit with no stored value
		/// starts at its Initial, and one with no stored time at the present. A time-based stat
		/// catches up the refills of the time since its stored time: one unit per whole Interval,
		/// up to its capacity, keeping the part of an interval not yet passed.
		/// </summary>
		public UserStats CreateStats(IDictionary<string, int> values, IDictionary<string, DateTime> updates) {
			var stats = new UserStats();
			DateTime now = DateTimeHelper.Current();
			foreach (SimpleStatDefinition definition in definitions) {
				int value;
				if (!values.TryGetValue(definition.Unit.Name, out value)) {
					value = definition.Initial;
				}
				DateTime lastUpdate;
				if (!updates.TryGetValue(definition.Unit.Name, out lastUpdate)) {
					lastUpdate = now;
				}
				if (definition is LeveledStatDefinition) {
					stats.AddStat(new LeveledStat((LeveledStatDefinition)definition, value));
				} else if (definition is TimeBasedStatDefinition) {
					var timeBased = (TimeBasedStatDefinition)definition;
					IStat capacity = stats.GetStat<IStat>(timeBased.Capacity);
					int intervals = Math.Max((int)((now - lastUpdate).TotalSeconds / timeBased.Interval), 0);
					if (value + intervals >= capacity.Value) {
						value = Math.Max(value, capacity.Value);
						lastUpdate = now;
					} else {
						value += intervals;
						lastUpdate = lastUpdate.AddSeconds(intervals * timeBased.Interval);
					}
					stats.AddStat(new TimeBasedStat(timeBased, value, capacity, lastUpdate));
				} else if (definition is DailyBonusStatDefinition) {
					stats.AddStat(new DailyBonusStat((DailyBonusStatDefinition)definition, value, lastUpdate));
				} else {
					stats.AddStat(new SimpleStat(definition, value));
				}
			}
			return stats;
		}
	}
}
