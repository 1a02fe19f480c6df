/*
 * Reads and writes user rows in SQLite, keeping only the last user read, inserted or updated in
 * the base class's cache field. Get answers from that entry when the id matches and queries
 * otherwise. Update replaces it only when a row actually changed, and Delete removes the row of
 * GamePrefs.UserId and empties the cache. Flag sets are stored as the long values of their
 * FlagSet.
 */
using System.Collections.Generic;
using System.Data.Common;
using Community.CsharpSqlite.SQLiteClient;
using Commons.Models.Flags;
using Commons.Models.Users;
using Commons.Preferences;

namespace Commons.Daos.Users {
	/// <summary>
	/// Users stored in SQLite, flag sets as their long values. The last user read is cached.
	/// </summary>
	public class UserDao : SQLiteDao<User>, IUserDao {
		private const string CreateSql =
			"create table if not exists user (id integer primary key, telrilor_id integer, game_flags integer, custom_flags integer, tx_count integer)";

		private const string SelectSql = "select id, telrilor_id, game_flags, custom_flags, tx_count from user where id = ?";

		private const string InsertSql = "insert into user (id, telrilor_id, game_flags, custom_flags, tx_count) values (?, ?, ?, ?, ?)";

		private const string UpdateSql = "update user set telrilor_id = ?, game_flags = ?, custom_flags = ?, tx_count = ? where id = ?";

		private const string DeleteSql = "delete from user where id = ?";

		protected override IEnumerable<string> GetUpgradeSqls(int oldVersion) {
			if (oldVersion < 4) {
				yield return CreateSql;
			}
		}

		/// <summary>
		/// The user with this id, or null.
		/// </summary>
		public User Get(int id) {
			// The cache holds one entry only: Get(5) twice costs one query, but Get(5), Get(7),
			// Get(5) costs three. A missing user leaves the cache null, so every lookup for it
			// queries again.
			if (cache == null || cache.Id != id) {
				IList<User> users = this.DaoSupport.QueryForList(new UserRowMapper(), SelectSql, new SqliteParameter("id", id));
				// id is the primary key, so the query returns at most one row.
				cache = users.Count > 0 ? users[0] : null;
			}
			return cache;
		}

		public void Insert(User user) {
			this.DaoSupport.Update(InsertSql, new SqliteParameter("id", user.Id), new SqliteParameter("telrilor_id", user.TelrilorId),
				new SqliteParameter("game_flags", user.GameFlags.Value), new SqliteParameter("custom_flags", user.CustomFlags.Value),
				new SqliteParameter("tx_count", user.TxCount));
			cache = user;
		}

		public void Update(User user) {
			// Parameters are positional, so their order follows the placeholders in UpdateSql,
			// with id last.
			int rows = this.DaoSupport.Update(UpdateSql, new SqliteParameter("telrilor_id", user.TelrilorId),
				new SqliteParameter("game_flags", user.GameFlags.Value), new SqliteParameter("custom_flags", user.CustomFlags.Value),
				new SqliteParameter("tx_count", user.TxCount), new SqliteParameter("id", user.Id));
			// No row changes when no user has this id; the cache is then left as it was, so a user
			// that is not stored never gets cached.
			if (rows > 0) {
				cache = user;
			}
		}

		/// <summary>
		/// Deletes the current user, GamePrefs.UserId.
		/// </summary>
		public void Delete() {
			this.DaoSupport.Update(DeleteSql, new SqliteParameter("id", GamePrefs.UserId));
			// The cache is cleared whichever user it held.
			cache = null;
		}

		public class UserRowMapper : IRowMapper<User> {
			public User MapRow(DbDataReader reader) {
				return new User(reader.GetInt64(0), reader.GetInt64(1), new FlagSet(reader.GetInt64(2)), new FlagSet(reader.GetInt64(3)), reader.GetInt32(4));
			}
		}
	}
}
