using System;
using System.Collections.Generic;
using System.Data.Common;
using Community.CsharpSqlite.SQLiteClient;
using Commons.Models.Definitions;
using Commons.Models.Stats;
using Commons.Preferences;

namespace Commons.Daos.Stats {
	/// <summary>
	/// The stats of the current user (GamePrefs.UserId), stored in SQLite: one row per unit with its
	/// committed value (Initial) and, for a stat that has one, its last update time in UTC ticks.
	/// Get builds the stats again through Definition; nothing is cached.
	/// </summary>
	public class UserStatsDao : SQLiteDao<UserStats>, IUserStatsDao {
		private const string CreateSql =
			"create table if not exists user_stats (user_id integer, unit text, value integer, last_update integer, primary key (user_id, unit))";

		private const string SelectSql = "select unit, value, last_update from user_stats where user_id = ?";

		private const string InsertSql = "insert or replace into user_stats (user_id, unit, value, last_update) values (?, ?, ?, ?)";

		private const string DeleteSql = "delete from user_stats where user_id = ?";

		public UserStatsDefinition Definition { protected get; set; }

		/// <summary>
		/// The table comes with schema version 5.
		/// </summary>
		protected override IEnumerable<string> GetUpgradeSqls(int oldVersion) {
			if (oldVersion < 5) {
				yield return CreateSql;
			}
		}

		/// <summary>
		/// Null when the user has no stored stats.
		/// </summary>
		public UserStats Get() {
			var rows = this.DaoSupport.QueryForList(new StatRowMapper(), SelectSql, new SqliteParameter("user_id", GamePrefs.UserId));
			if (rows.Count == 0) {
				return null;
			}
			var values = new Dictionary<string, int>();
			var updates = new Dictionary<string, DateTime>();
			foreach (StatRow row in rows) {
				values[row.Unit] = row.Value;
				if (row.LastUpdate.HasValue) {
					updates[row.Unit] = row.LastUpdate.Value;
				}
			}
			return Definition.CreateStats(values, updates);
		}

		public void Insert(UserStats stats) {
			Update(stats);
		}

		public void Update(UserStats stats) {
			foreach (IStat stat in stats.GetStats()) {
				object lastUpdate = null;
				if (stat is TimeBasedStat) {
					lastUpdate = ((TimeBasedStat)stat).LastUpdate.Ticks;
				} else if (stat is DailyBonusStat) {
					lastUpdate = ((DailyBonusStat)stat).LastUpdate.Ticks;
				}
				this.DaoSupport.Update(InsertSql, new SqliteParameter("user_id", GamePrefs.UserId), new SqliteParameter("unit", stat.Definition.Unit.Name),
					new SqliteParameter("value", stat.Initial), new SqliteParameter("last_update", lastUpdate));
			}
		}

		public void Delete() {
			this.DaoSupport.Update(DeleteSql, new SqliteParameter("user_id", GamePrefs.UserId));
		}

		private class StatRow {
			public string Unit;
			public int Value;
			public DateTime? LastUpdate;
		}

		private class StatRowMapper : IRowMapper<StatRow> {
			public StatRow MapRow(DbDataReader reader) {
				return new StatRow {
					Unit = reader.GetString(0),
					Value = reader.GetInt32(1),
					LastUpdate = reader.IsDBNull(2) ? (DateTime?)null : new DateTime(reader.GetInt64(2), DateTimeKind.Utc)
				};
			}
		}
	}
}
