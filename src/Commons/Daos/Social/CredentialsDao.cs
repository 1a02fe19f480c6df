/*
 * Keeps one social credentials row per local user id in SQLite and serves every read from an
 * in-memory dictionary that All fills once, on the first call, from the whole table. Save and
 * Delete write to the database first and then apply the same change to that dictionary, so later
 * reads agree with the table without reloading it. Lookups by network and social id scan every
 * cached entry.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Community.CsharpSqlite.SQLiteClient;
using Commons.Models.Social;

namespace Commons.Daos.Social
{
	/// <summary>
	/// Credentials of every user of the device, stored in SQLite by user id. All rows are cached
	/// on the first lookup.
	/// </summary>
	public class CredentialsDao : SQLiteDao<Dictionary<int, Credentials>>, ICredentialsDao
	{
		private const string CreateSql =
			"create table if not exists credentials (user_id integer primary key, network integer, "+
			"social_id text, token text, name text, email text, gender integer, birthday integer)";

		private const string SelectSql =
			"select user_id, network, social_id, token, name, email, gender, birthday from credentials order by user_id";

		/// <summary>
		/// user_id is the primary key, so insert or replace overwrites an existing row for that
		/// user, and Save serves both new and changed credentials.
		/// </summary>
		private const string SaveSql =
			"insert or replace into credentials (user_id, network, social_id, token, name, email, gender, birthday) "+
			"values (?, ?, ?, ?, ?, ?, ?, ?)";

		private const string DeleteSql = "delete from credentials where user_id = ?";

		protected override IEnumerable<string> GetUpgradeSqls(int oldVersion)
		{
			if (oldVersion < 4)
			{
				yield return CreateSql;
			}
		}

		public Credentials Get(int id)
		{
			Credentials credentials;
			// An id with no stored row gives null rather than throwing.
			return All().TryGetValue(id, out credentials) ? credentials : null;
		}

		/// <summary>
		/// The user whose stored credentials are of the same network and social id, or null.
		/// </summary>
		public KeyValuePair<int, Credentials>? Get(Credentials cred)
		{
			// A linear scan over all cached users; if several share the same network and social
			// id, the pair returned is the first one the dictionary enumeration yields.
			foreach (var pair in All())
			{
				if (pair.Value.SameUser(cred))
				{
					return pair;
				}
			}
			return null;
		}

		public IDictionary<int, Credentials> GetAll(SocialNetwork net)
		{
			var result = new Dictionary<int, Credentials>();
			foreach (var pair in All())
			{
				if (pair.Value.Network == net)
				{
					result.Add(pair.Key, pair.Value);
				}
			}
			return result;
		}

		public IDictionary<int, Credentials> GetAll()
		{
			// A copy, so callers that add or remove entries do not change the cache.
			return new Dictionary<int, Credentials>(All());
		}

		public void Save(int id, Credentials credentials)
		{
			// Network and Gender are stored as integers, and Birthday as ticks or as NULL when
			// unset; MapRow converts them back.
			this.DaoSupport.Update(SaveSql,
				new SqliteParameter("user_id", id),
				new SqliteParameter("network", credentials.Network.Code),
				new SqliteParameter("social_id", credentials.SocialId),
				new SqliteParameter("token", credentials.Token),
				new SqliteParameter("name", credentials.Name),
				new SqliteParameter("email", credentials.Email),
				new SqliteParameter("gender", (int) credentials.Gender),
				new SqliteParameter("birthday", (credentials.Birthday != null) ? credentials.Birthday.Value.Ticks : (long?) null));
			// The cache changes only after the write returns, so a write that throws leaves the
			// cache as it was.
			All()[id] = credentials;
		}

		public void Delete(int id)
		{
			this.DaoSupport.Update(DeleteSql, new SqliteParameter("user_id", id));
			All().Remove(id);
		}

		private Dictionary<int, Credentials> All()
		{
			// cache comes from the base class and stays null until this first call; after that
			// this class does not read the table again.
			if (cache == null)
			{
				cache = new Dictionary<int, Credentials>();
				foreach (var pair in this.DaoSupport.QueryForList(new CredentialsRowMapper(), SelectSql))
				{
					// Add would throw on a repeated key, but user_id is the primary key, so the
					// query yields each id once.
					cache.Add(pair.Key, pair.Value);
				}
			}
			return cache;
		}

		/// <summary>
		/// Maps a row to the user id and its credentials.
		/// </summary>
		public class CredentialsRowMapper : IRowMapper<KeyValuePair<int, Credentials>>
		{
			public KeyValuePair<int, Credentials> MapRow(DbDataReader reader)
			{
				// Column indexes follow the column order of SelectSql, from 0 for user_id to 7 for
				// birthday.
				var birthday = reader.IsDBNull(7) ? (DateTime?) null : new DateTime(reader.GetInt64(7));
				var credentials = new Credentials(SocialNetwork.GetByCode(reader.GetInt32(1)), reader.GetString(2),
					reader.GetString(3), reader.IsDBNull(4) ? null : reader.GetString(4), reader.IsDBNull(5) ? null : reader.GetString(5),
					(SocialNetworking.Gender) reader.GetInt32(6), birthday);
				return new KeyValuePair<int, Credentials>(reader.GetInt32(0), credentials);
			}
		}
	}
}
