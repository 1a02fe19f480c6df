using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using Community.CsharpSqlite.SQLiteClient;
using UnityEngine;

namespace Commons.Daos.Prefs {
	/// <summary>
	/// Keeps the preferences in a key and value table of the SQLite file prefs.db under
	/// persistentDataPath, so they survive a restart. The table is made on first use.
	/// </summary>
	public class PrefsDao : IPrefsDao {
		private const string CreateSql = "create table if not exists prefs (key text primary key, value text)";
		private const string SelectSql = "select key, value from prefs";
		private const string SelectValueSql = "select value from prefs where key = ?";
		private const string SaveSql = "insert or replace into prefs (key, value) values (?, ?)";

		public Dictionary<string, string> Get() {
			Dictionary<string, string> result = new Dictionary<string, string>();
			using (SqliteConnection connection = Open())
			using (SqliteCommand command = Command(connection, SelectSql))
			using (DbDataReader reader = command.ExecuteReader()) {
				while (reader.Read()) {
					result[reader.GetString(0)] = reader.IsDBNull(1) ? null : reader.GetString(1);
				}
			}
			return result;
		}

		/// <summary>
		/// Null when the key was never saved.
		/// </summary>
		public string GetValue(string key) {
			using (SqliteConnection connection = Open())
			using (SqliteCommand command = Command(connection, SelectValueSql, key)) {
				return command.ExecuteScalar() as string;
			}
		}

		public void Save(string key, string value) {
			using (SqliteConnection connection = Open())
			using (SqliteCommand command = Command(connection, SaveSql, key, value)) {
				command.ExecuteNonQuery();
			}
		}

		private SqliteConnection Open() {
			SqliteConnection connection = new SqliteConnection("Data Source=" + Path.Combine(Application.persistentDataPath, "prefs.db"));
			connection.Open();
			using (SqliteCommand command = Command(connection, CreateSql)) {
				command.ExecuteNonQuery();
			}
			return connection;
		}

		private static SqliteCommand Command(SqliteConnection connection, string sql, params object[] values) {
			SqliteCommand command = connection.CreateCommand();
			command.CommandText = sql;
			foreach (object value in values) {
				command.Parameters.Add(new SqliteParameter(null, value));
			}
			return command;
		}
	}
}
