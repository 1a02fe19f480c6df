using System.Collections.Generic;
using System.Data.Common;
using Community.CsharpSqlite.SQLiteClient;
using Commons.Preferences;

namespace Commons.Daos.Locks
{
	/// <summary>
	/// Early unlocks of the current user (GamePrefs.UserId), stored in SQLite, so one user's
	/// unlocks never open another user's locks and they last across starts; nothing is cached.
	/// </summary>
	public class EarlyUnlockDao : SQLiteDao<object>, IEarlyUnlockDao
	{
		private const string CreateSql =
			"create table if not exists early_unlocks (user_id integer, lock_id integer, primary key (user_id, lock_id))";

		private const string SelectSql = "select lock_id from early_unlocks where user_id = ?";

		private const string InsertSql = "insert or replace into early_unlocks (user_id, lock_id) values (?, ?)";

		private const string DeleteAllSql = "delete from early_unlocks where user_id = ?";

		/// <summary>
		/// The table comes with schema version 7.
		/// </summary>
		protected override IEnumerable<string> GetUpgradeSqls(int oldVersion)
		{
			if (oldVersion < 7)
			{
				yield return CreateSql;
			}
		}

		public ICollection<int> GetAll()
		{
			return new List<int>(this.DaoSupport.QueryForList(new LockIdRowMapper(), SelectSql, new SqliteParameter("user_id", GamePrefs.UserId)));
		}

		public void Insert(int lockId)
		{
			this.DaoSupport.Update(InsertSql, new SqliteParameter("user_id", GamePrefs.UserId), new SqliteParameter("lock_id", lockId));
		}

		public void DeleteAll()
		{
			this.DaoSupport.Update(DeleteAllSql, new SqliteParameter("user_id", GamePrefs.UserId));
		}

		private class LockIdRowMapper : IRowMapper<int>
		{
			public int MapRow(DbDataReader reader)
			{
				return reader.GetInt32(0);
			}
		}
	}
}
