using System;
using System.Collections.Generic;
using System.Data.Common;
using Community.CsharpSqlite.SQLiteClient;
using Commons.Backend;
using Commons.Preferences;

namespace Commons.Daos.Backend {
	/// <summary>
	/// Backend sessions stored in SQLite by user id; Get gives the current user's. The current
	/// session is cached.
	/// </summary>
	public class SessionDao : SQLiteDao<Session>, ISessionDao {
		private const string CreateSql =
			"create table if not exists session (user_id integer primary key, telrilor_id integer, token text, expiration integer)";

		private const string SelectSql = "select user_id, telrilor_id, token, expiration from session where user_id = ?";

		private const string SaveSql = "insert or replace into session (user_id, telrilor_id, token, expiration) values (?, ?, ?, ?)";

		protected override IEnumerable<string> GetUpgradeSqls(int oldVersion) {
			if (oldVersion < 4) {
				yield return CreateSql;
			}
		}

		/// <summary>
		/// The session of GamePrefs.UserId, or null when there is none.
		/// </summary>
		public Session Get() {
			if (cache == null || cache.UserId != GamePrefs.UserId) {
				IList<Session> sessions = this.DaoSupport.QueryForList(new SessionRowMapper(), SelectSql, new SqliteParameter("user_id", GamePrefs.UserId));
				cache = sessions.Count > 0 ? sessions[0] : null;
			}
			return cache;
		}

		public void Save(int id, Session session) {
			this.DaoSupport.Update(SaveSql,
				new SqliteParameter("user_id", id),
				new SqliteParameter("telrilor_id", session.TelrilorId),
				new SqliteParameter("token", session.Token),
				new SqliteParameter("expiration", (session.Expiration != null) ? session.Expiration.Value.ToUniversalTime().Ticks : (long?) null));
			if (cache != null && cache.UserId == id) {
				cache = session;
			}
		}

		/// <summary>
		/// Expiration is kept as UTC ticks; NULL means the session never expires.
		/// </summary>
		public class SessionRowMapper : IRowMapper<Session> {
			public Session MapRow(DbDataReader reader) {
				DateTime? expiration = reader.IsDBNull(3) ? (DateTime?) null : new DateTime(reader.GetInt64(3), DateTimeKind.Utc);
				return new Session(reader.GetInt64(0), reader.GetInt64(1), reader.GetString(2), expiration);
			}
		}
	}
}
