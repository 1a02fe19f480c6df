using System;
using System.Collections.Generic;
using System.Text;
using Commons.Models.Definitions;
using Commons.Models.Stats;
using Commons.Preferences;
using UnityEngine;

namespace Commons.Daos.Stats {
	/// <summary>
	/// Keeps the stats of the current user (GamePrefs.UserId) in PlayerPrefs under
	/// "userStats.{id}": "unit=value" pairs joined by ';', with "@ticks" (UTC) after the value of a
	/// stat that has a last update time. Only committed values (Initial) are stored; Get builds the
	/// stats again through Definition.
	/// </summary>
	public class UserStatsDao : IUserStatsDao {
		public UserStatsDefinition Definition { protected get; set; }

		private static string Key {
			get { return "userStats." + GamePrefs.UserId; }
		}

		/// <summary>
		/// Null when the user has no stored stats.
		/// </summary>
		public UserStats Get() {
			if (!PlayerPrefs.HasKey(Key)) {
				return null;
			}
			var values = new Dictionary<string, int>();
			var updates = new Dictionary<string, DateTime>();
			foreach (string pair in PlayerPrefs.GetString(Key).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)) {
				string[] parts = pair.Split('=', '@');
				values[parts[0]] = int.Parse(parts[1]);
				if (parts.Length > 2) {
					updates[parts[0]] = new DateTime(long.Parse(parts[2]), DateTimeKind.Utc);
				}
			}
			return Definition.CreateStats(values, updates);
		}

		public void Insert(UserStats stats) {
			Update(stats);
		}

		public void Update(UserStats stats) {
			var text = new StringBuilder();
			foreach (IStat stat in stats.GetStats()) {
				text.Append(stat.Definition.Unit.Name).Append('=').Append(stat.Initial);
				if (stat is TimeBasedStat) {
					text.Append('@').Append(((TimeBasedStat)stat).LastUpdate.Ticks);
				} else if (stat is DailyBonusStat) {
					text.Append('@').Append(((DailyBonusStat)stat).LastUpdate.Ticks);
				}
				text.Append(';');
			}
			PlayerPrefs.SetString(Key, text.ToString());
		}

		public void Delete() {
			PlayerPrefs.DeleteKey(Key);
		}
	}
}
