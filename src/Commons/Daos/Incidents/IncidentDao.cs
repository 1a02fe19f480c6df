/*
 * Appends one incident row per Save call to an SQLite table, stamped with the current
 * GamePrefs.UserId and the UTC time. Rows are only written here, never read or cached, and the
 * upgrade step creates the table for schema versions below 4.
 */
using System;
using System.Collections.Generic;
using Community.CsharpSqlite.SQLiteClient;
using Commons.Preferences;

namespace Commons.Daos.Incidents {
	/// <summary>
	/// Appends incidents to a SQLite table with the user and the time; nothing is cached.
	/// </summary>
	public class IncidentDao : SQLiteDao<object>, IIncidentDao {
		private const string CreateSql =
			"create table if not exists incident (id integer primary key, user_id integer, code text, info text, always integer, created_on integer)";

		private const string InsertSql = "insert into incident (user_id, code, info, always, created_on) values (?, ?, ?, ?, ?)";

		protected override IEnumerable<string> GetUpgradeSqls(int oldVersion) {
			if (oldVersion < 4) {
				yield return CreateSql;
			}
		}

		public void Save(string code, string info, bool always) {
			// SQLite has no boolean type, so always goes in as 1 or 0; created_on holds DateTime
			// ticks, 100-nanosecond units counted from year 1, not Unix seconds.
			this.DaoSupport.Insert(InsertSql, new SqliteParameter("user_id", GamePrefs.UserId), new SqliteParameter("code", code),
				new SqliteParameter("info", info), new SqliteParameter("always", always ? 1 : 0), new SqliteParameter("created_on", DateTime.UtcNow.Ticks));
		}
	}
}
