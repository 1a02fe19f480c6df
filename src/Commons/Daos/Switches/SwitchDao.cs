/*
 * Stores named boolean switches per user in SQLite, keyed by user id and name. Reads come from a
 * dictionary that All fills on first use with the rows of the GamePrefs.UserId current at that
 * time. Insert, Delete and DeleteAll write to the table and then repeat the change on the
 * dictionary, so it matches the table without reloading.
 */
using System.Collections.Generic;
using System.Data.Common;
using Community.CsharpSqlite.SQLiteClient;
using Commons.Preferences;

namespace Commons.Daos.Switches {
	/// <summary>
	/// Named on/off switches of the current user, stored in SQLite. The user's switches are cached
	/// on the first lookup.
	/// </summary>
	public class SwitchDao : SQLiteDao<Dictionary<string, bool>>, ISwitchDao {
		private const string CreateSql =
			"create table if not exists switches (user_id integer, name text, value integer, primary key (user_id, name))";

		private const string SelectSql = "select name, value from switches where user_id = ?";

		private const string InsertSql = "insert or replace into switches (user_id, name, value) values (?, ?, ?)";

		private const string DeleteSql = "delete from switches where user_id = ? and name = ?";

		private const string DeleteAllSql = "delete from switches where user_id = ?";

		protected override IEnumerable<string> GetUpgradeSqls(int oldVersion) {
			if (oldVersion < 4) {
				yield return CreateSql;
			}
		}

		public bool? Get(string name) {
			bool value;
			// Null means the switch was never set, which callers can tell apart from a stored
			// false.
			return All().TryGetValue(name, out value) ? value : (bool?) null;
		}

		public void Insert(string name, bool value) {
			// The (user_id, name) primary key makes insert or replace overwrite an earlier value;
			// booleans are stored as 1 or 0.
			this.DaoSupport.Update(InsertSql, new SqliteParameter("user_id", GamePrefs.UserId), new SqliteParameter("name", name), new SqliteParameter("value", value ? 1 : 0));
			All()[name] = value;
		}

		public void Delete(string name) {
			this.DaoSupport.Update(DeleteSql, new SqliteParameter("user_id", GamePrefs.UserId), new SqliteParameter("name", name));
			All().Remove(name);
		}

		public void DeleteAll() {
			this.DaoSupport.Update(DeleteAllSql, new SqliteParameter("user_id", GamePrefs.UserId));
			All().Clear();
		}

		public IEnumerable<string> GetAll() {
			// A copy of the names, so a caller can enumerate it while switches are inserted or
			// deleted.
			return new List<string>(All().Keys);
		}

		private Dictionary<string, bool> All() {
			if (cache == null) {
				cache = new Dictionary<string, bool>();
				foreach (var pair in this.DaoSupport.QueryForList(new SwitchRowMapper(), SelectSql, new SqliteParameter("user_id", GamePrefs.UserId))) {
					cache[pair.Key] = pair.Value;
				}
			}
			return cache;
		}

		public class SwitchRowMapper : IRowMapper<KeyValuePair<string, bool>> {
			public KeyValuePair<string, bool> MapRow(DbDataReader reader) {
				// Any non-zero stored value reads as true.
				return new KeyValuePair<string, bool>(reader.GetString(0), reader.GetInt32(1) != 0);
			}
		}
	}
}
