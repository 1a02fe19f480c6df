// Stand-in for Community.CsharpSqlite.SQLiteClient (the managed SQLite ADO client) over Microsoft.Data.Sqlite:
// a connection, commands whose bare "?" parameters are bound in order (null as DBNull), and plain DbDataReaders.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;

namespace Community.CsharpSqlite.SQLiteClient
{
	public class SqliteParameter
	{
		public SqliteParameter(string parameterName, object value)
		{
			ParameterName = parameterName;
			Value = value;
		}

		public string ParameterName { get; set; }

		public object Value { get; set; }
	}

	public class SqliteConnection : IDisposable
	{
		internal readonly Microsoft.Data.Sqlite.SqliteConnection Inner;

		/// <summary>Takes "Data Source=path" or the client's own "Version=3,uri=file:path".</summary>
		public SqliteConnection(string connectionString)
		{
			int at = connectionString.IndexOf("uri=file:", StringComparison.OrdinalIgnoreCase);
			if(at >= 0)
			{
				string path = connectionString.Substring(at + "uri=file:".Length).Split(',')[0];
				connectionString = "Data Source=" + path;
			}
			Inner = new Microsoft.Data.Sqlite.SqliteConnection(connectionString);
		}

		public void Open()
		{
			Inner.Open();
		}

		public void Close()
		{
			Inner.Close();
		}

		public SqliteCommand CreateCommand()
		{
			return new SqliteCommand(this);
		}

		public void Dispose()
		{
			Inner.Dispose();
		}
	}

	public class SqliteCommand : IDisposable
	{
		private readonly SqliteConnection connection;
		private Microsoft.Data.Sqlite.SqliteCommand inner;

		internal SqliteCommand(SqliteConnection connection)
		{
			this.connection = connection;
		}

		public string CommandText { get; set; }

		/// <summary>With bare "?" in the SQL they bind by position; otherwise by ParameterName (":name", "@name", "$name").</summary>
		public List<SqliteParameter> Parameters { get; } = new List<SqliteParameter>();

		public int ExecuteNonQuery()
		{
			return Prepare().ExecuteNonQuery();
		}

		public object ExecuteScalar()
		{
			return Prepare().ExecuteScalar();
		}

		public DbDataReader ExecuteReader()
		{
			return Prepare().ExecuteReader();
		}

		public void Dispose()
		{
			inner?.Dispose();
		}

		private Microsoft.Data.Sqlite.SqliteCommand Prepare()
		{
			inner?.Dispose();
			inner = connection.Inner.CreateCommand();
			int count;
			inner.CommandText = NumberPlaceholders(CommandText, out count);
			for(int i = 0; i < Parameters.Count; i++)
			{
				string name = count > 0 ? "?" + (i + 1) : Parameters[i].ParameterName;
				inner.Parameters.AddWithValue(name, Parameters[i].Value ?? DBNull.Value);
			}
			return inner;
		}

		/// <summary>Rewrites each bare "?" outside quotes as "?1", "?2", ... (Microsoft.Data.Sqlite binds by name only).</summary>
		private static string NumberPlaceholders(string sql, out int count)
		{
			var sb = new StringBuilder(sql.Length + 8);
			char quote = '\0';
			count = 0;
			for(int i = 0; i < sql.Length; i++)
			{
				char c = sql[i];
				sb.Append(c);
				if(quote != '\0')
				{
					if(c == quote) quote = '\0';
				}
				else if(c == '\'' || c == '"')
				{
					quote = c;
				}
				else if(c == '?' && (i + 1 == sql.Length || !char.IsDigit(sql[i + 1])))
				{
					sb.Append(++count);
				}
			}
			return sb.ToString();
		}
	}
}
