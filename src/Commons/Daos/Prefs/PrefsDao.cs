using System.Collections.Generic;
using System.Data.Common;
using Community.CsharpSqlite.SQLiteClient;

namespace Commons.Daos.Prefs {
	/// <summary>
	/// Keeps the preferences in a key and value table of the game's SQLite file, so they survive a
	/// restart. Nothing is cached.
	/// </summary>
	public class PrefsDao : SQLiteDao<Dictionary<string, string>>, IPrefsDao {
		private const string CreateSql = "create table if not exists prefs (key text primary key, value text)";
		private const string SelectSql = "select key, value from prefs";
		private const string SelectValueSql = "select value from prefs where key = ?";
		private const string SaveSql = "insert or replace into prefs (key, value) values (?, ?)";

		/// <summary>
		/// The table comes with schema version 6.
		/// </summary>
		protected override IEnumerable<string> GetUpgradeSqls(int oldVersion) {
			if (oldVersion < 6) {
				yield return CreateSql;
			}
		}

		public Dictionary<string, string> Get() {
			Dictionary<string, string> result = new Dictionary<string, string>();
			foreach (KeyValuePair<string, string> pair in this.DaoSupport.QueryForList(new PrefRowMapper(), SelectSql)) {
				result[pair.Key] = pair.Value;
			}
			return result;
		}

		/// <summary>
		/// Null when the key was never saved.
		/// </summary>
		public string GetValue(string key) {
			return this.DaoSupport.QueryForObject(SelectValueSql, new SqliteParameter("key", key)) as string;
		}

		public void Save(string key, string value) {
			this.DaoSupport.Update(SaveSql, new SqliteParameter("key", key), new SqliteParameter("value", value));
		}

		public class PrefRowMapper : IRowMapper<KeyValuePair<string, string>> {
			public KeyValuePair<string, string> MapRow(DbDataReader reader) {
				return new KeyValuePair<string, string>(reader.GetString(0), reader.IsDBNull(1) ? null : reader.GetString(1));
			}
		}
	}
}
