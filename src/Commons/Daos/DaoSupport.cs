using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using Community.CsharpSqlite.SQLiteClient;
using UnityEngine;

namespace Commons.Daos
{
	/// <summary>
	/// Runs SQL on the game's SQLite file, DatabaseName under Application.persistentDataPath, with
	/// one connection per call. Parameters bind in order to the "?" marks of the SQL.
	/// </summary>
	public class DaoSupport
	{
		public string DatabaseName = "game.db";

		public string DatabasePath
		{
			get { return Path.Combine(Application.persistentDataPath, DatabaseName); }
		}

		/// <summary>
		/// Maps every row of the query; the list is empty when nothing matches.
		/// </summary>
		public IList<T> QueryForList<T>(IRowMapper<T> mapper, string sql, params SqliteParameter[] parameters)
		{
			var list = new List<T>();
			Run(sql, parameters, command =>
			{
				using (DbDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						list.Add(mapper.MapRow(reader));
					}
				}
				return null;
			});
			return list;
		}

		/// <summary>
		/// The first column of the first row, or null.
		/// </summary>
		public object QueryForObject(string sql, params SqliteParameter[] parameters)
		{
			return Run(sql, parameters, command => command.ExecuteScalar());
		}

		/// <summary>
		/// Returns the row id of the inserted row.
		/// </summary>
		public int Insert(string sql, params SqliteParameter[] parameters)
		{
			return (int) (long) Run(sql, parameters, command =>
			{
				command.ExecuteNonQuery();
				command.CommandText = "select last_insert_rowid()";
				command.Parameters.Clear();
				return command.ExecuteScalar();
			});
		}

		/// <summary>
		/// Returns the number of rows changed.
		/// </summary>
		public int Update(string sql, params SqliteParameter[] parameters)
		{
			return (int) Run(sql, parameters, command => command.ExecuteNonQuery());
		}

		private object Run(string sql, SqliteParameter[] parameters, Func<SqliteCommand, object> action)
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			using (var connection = new SqliteConnection("Data Source=" + DatabasePath))
			{
				connection.Open();
				using (SqliteCommand command = connection.CreateCommand())
				{
					command.CommandText = sql;
					command.Parameters.AddRange(parameters);
					return action(command);
				}
			}
		}
	}
}
