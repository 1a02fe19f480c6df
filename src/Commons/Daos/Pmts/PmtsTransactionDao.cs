/*
 * Stores the current user's payment transactions (rows tagged with GamePrefs.UserId) in a SQLite
 * table, and mirrors them in a dictionary keyed by order id, product code and payment method name.
 * The first Find loads every row for that user through the row mapper into the dictionary, and
 * later Finds read only the dictionary. Insert and Update write to the table first, then refresh
 * the dictionary entry only if it has already been loaded. Timestamps are stored as UTC tick
 * counts, or NULL when unset, and come back as UTC DateTime values.
 */
using System.Collections.Generic;
using System.Data.Common;
using Community.CsharpSqlite.SQLiteClient;
using Commons.Models.Billing;
using Commons.Models.Pmts;
using Commons.Preferences;

namespace Commons.Daos.Pmts
{
	/// <summary>
	/// Pmts transaction dao. This is a small dao that uses
	/// SQLite storage. However, it caches all of the user's
	/// transactions on the first lookup.
	/// </summary>
	public class PmtsTransactionDao : SQLiteDao<Dictionary<string, PmtsTransaction>>, IPmtsTransactionDao
	{
		/// <summary>
		/// The four *_on integer columns hold DateTime tick counts, so the timestamps keep their
		/// full precision.
		/// </summary>
		private const string CreateSql =
			"create table pmts_transaction (id integer primary key, user_id integer, "+
			"order_id text, product_code text, payment_method text, charged_on integer, "+
			"payed_on integer, tracked_on integer, consumed_on integer)";
		
		private const string SelectSql =
			"select id, order_id, product_code, payment_method, charged_on, payed_on, "+
			"tracked_on, consumed_on from pmts_transaction where user_id = ?";
		
		private const string InsertSql =
			"insert into pmts_transaction (user_id, order_id, product_code, payment_method, "+
			"charged_on, payed_on, tracked_on, consumed_on) values (?, ?, ?, ?, ?, ?, ?, ?)";
		
		private const string UpdateSql =
			"update pmts_transaction set charged_on = ?, payed_on = ?, tracked_on = ?, "+
			"consumed_on = ? where id = ?";

		/// <summary>
		/// Constructor
		/// </summary>
		public PmtsTransactionDao ()
		{
		}

		/// <summary>
		/// The table is created only when upgrading from a schema version below 4. For example,
		/// oldVersion 3 yields this one statement, while 4 or higher yields nothing.
		/// </summary>
		protected override IEnumerable<string> GetUpgradeSqls(int oldVersion)
		{
			if (oldVersion < 4)
			{
				yield return CreateSql;
			}
		}

		/// <summary>
		/// Finds an existing transaction by order id, product code and payment method
		/// </summary>
		/// <returns>PaymentTransaction</returns>
		/// <param name="orderId">Order Id</param>
		/// <param name="productCode">Product Code</param>
		public PmtsTransaction Find (string orderId, string productCode, PaymentMethod paymentMethod)
		{
			// The lazy load happens once per instance and covers only the current user id.
			// Dictionary.Add throws if two rows produce the same key.
			if (cache == null)
			{
				// cache the transactions
				cache = new Dictionary<string, PmtsTransaction>();

				var userId = new SqliteParameter("userId", GamePrefs.UserId);
				var transactions = this.DaoSupport.QueryForList(new PmtsTransactionRowMapper(), SelectSql, userId);

				foreach (var trans in transactions)
				{
					cache.Add(GetCacheKey(trans), trans);
				}
			}

			PmtsTransaction transaction;
			
			// Returns null when no stored transaction has this order, product and method
			// combination.
			if (cache.TryGetValue(GetCacheKey(orderId, productCode, paymentMethod), out transaction))
			{
				return transaction;
			}

			return null;
		}

		/// <summary>
		/// Inserts a PmtsTransaction into the database.
		/// </summary>
		/// <param name="transaction">PmtsTransaction</param>
		public void Insert (PmtsTransaction transaction)
		{
			var userId = new SqliteParameter("userId", GamePrefs.UserId);
			var orderId = new SqliteParameter("order_id", transaction.OrderId);
			var productCode = new SqliteParameter("product_code", transaction.ProductCode);
			var paymentMethod = new SqliteParameter("payment_method", transaction.PayMethod.Name);

			// An unset timestamp becomes a NULL column. A set one is converted to UTC first, so
			// reading it back as UTC gives the same instant whatever its original Kind.
			var charged = new SqliteParameter("charged_on", (transaction.ChargedOn != null)
				? transaction.ChargedOn.Value.ToUniversalTime().Ticks
				: (long?) null);

			var payed = new SqliteParameter("payed_on", (transaction.PayedOn != null)
				? transaction.PayedOn.Value.ToUniversalTime().Ticks
				: (long?) null);

			var tracked = new SqliteParameter("tracked_on", (transaction.TrackedOn != null)
				? transaction.TrackedOn.Value.ToUniversalTime().Ticks
				: (long?) null);

			var consumed = new SqliteParameter("consumed_on", (transaction.ConsumedOn != null)
				? transaction.ConsumedOn.Value.ToUniversalTime().Ticks
				: (long?) null);

			// The value returned by DaoSupport.Insert is stored as the transaction's Id. Update
			// later matches rows by that Id.
			transaction.Id = this.DaoSupport.Insert(InsertSql, 
				userId, orderId, productCode, paymentMethod, charged, payed, tracked, consumed);

			// While the dictionary is unloaded there is nothing to refresh, because the first Find
			// will read this row from the table.
			if (cache != null)
			{
				cache[GetCacheKey(transaction)] = transaction;
			}
		}

		/// <summary>
		/// Updates an existing PmtsTransaction.
		/// </summary>
		/// <param name="transaction">PmtsTransaction</param>
		public void Update (PmtsTransaction transaction)
		{
			// The row is matched by Id alone, so the transaction must have an Id from Insert or
			// the row mapper. Only the four timestamps change; the order, product and method
			// columns keep their stored values.
			var id = new SqliteParameter("id", transaction.Id);

			var charged = new SqliteParameter("charged_on", (transaction.ChargedOn != null)
				? transaction.ChargedOn.Value.ToUniversalTime().Ticks
				: (long?) null);

			var payed = new SqliteParameter("payed_on", (transaction.PayedOn != null)
				? transaction.PayedOn.Value.ToUniversalTime().Ticks
				: (long?) null);

			var tracked = new SqliteParameter("tracked_on", (transaction.TrackedOn != null)
				? transaction.TrackedOn.Value.ToUniversalTime().Ticks
				: (long?) null);

			var consumed = new SqliteParameter("consumed_on", (transaction.ConsumedOn != null)
				? transaction.ConsumedOn.Value.ToUniversalTime().Ticks
				: (long?) null);

			this.DaoSupport.Update(UpdateSql, charged, payed, tracked, consumed, id);

			if (cache != null)
			{
				cache[GetCacheKey(transaction)] = transaction;
			}
		}

		private string GetCacheKey(PmtsTransaction transaction)
		{
			return GetCacheKey(transaction.OrderId, transaction.ProductCode, transaction.PayMethod);
		}
		
		/// <summary>
		/// Builds keys such as "42|p1|card" from orderId "42", productCode "p1" and a method named
		/// "card". Both Find and the loaders use this format, so lookups match stored entries.
		/// </summary>
		private string GetCacheKey(string orderId, string productCode, PaymentMethod paymentMethod)
		{
			return orderId + '|' + productCode + '|' + paymentMethod.Name;
		}

		/// <summary>
		/// Row mapper maps a row to pmts transaction.
		/// </summary>
		public class PmtsTransactionRowMapper : IRowMapper<PmtsTransaction>
		{
			public PmtsTransaction MapRow (DbDataReader reader)
			{
				// Column indexes follow the column order of SelectSql, so changing that query
				// means changing these indexes too.
				var id = reader.GetInt32(0);
				var orderId = reader.GetString(1);
				var productCode = reader.GetString(2);
				var paymentMethod = PaymentMethod.GetByName(reader.GetString(3));

				var charged = (reader.IsDBNull(4))
					? (System.DateTime?) null
						: new System.DateTime(reader.GetInt64(4), System.DateTimeKind.Utc);

				var payed = (reader.IsDBNull(5))
					? (System.DateTime?) null
						: new System.DateTime(reader.GetInt64(5), System.DateTimeKind.Utc);

				var tracked = (reader.IsDBNull(6))
					? (System.DateTime?) null
						: new System.DateTime(reader.GetInt64(6), System.DateTimeKind.Utc);

				var consumed = (reader.IsDBNull(7))
					? (System.DateTime?) null
						: new System.DateTime(reader.GetInt64(7), System.DateTimeKind.Utc);

				return new PmtsTransaction(id, orderId, productCode, paymentMethod,
						charged, payed, tracked, consumed);
			}
		}
	}
}
