using Commons.Models.Billing;
using Commons.Models.Pmts;
using Commons.Preferences;

namespace Commons.Daos.Pmts
{
	/// <summary>
	/// Non-persistent cache Pmts Transaction dao
	/// </summary>
	public class CachePmtsTransactionDao : DictionaryCacheDao<string, PmtsTransaction>, IPmtsTransactionDao
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public CachePmtsTransactionDao()
		{
		}

		/// <summary>
		/// Finds an existing transaction by order id, product code and payment method
		/// </summary>
		/// <returns>PaymentTransaction</returns>
		/// <param name="orderId">Order Id</param>
		/// <param name="productCode">Product Code</param>
		public PmtsTransaction Find (string orderId, string productCode, PaymentMethod paymentMethod)
		{
			// Misses return whatever the base Get returns for an absent key; keys use the same
			// format as GetKey, so a lookup matches only a transaction stored with identical order
			// id, product code and method name.
			return this.Get(GetCacheKey (orderId, productCode, paymentMethod));
		}

		/// <summary>
		/// Inserts a PmtsTransaction into the database
		/// </summary>
		/// <param name="transaction">PmtsTransaction</param>
		public void Insert (PmtsTransaction transaction)
		{
			base.Insert(transaction);
		}

		/// <summary>
		/// Updates an existing PmtsTransaction
		/// </summary>
		/// <param name="transaction">PmtsTransaction</param>
		public void Update (PmtsTransaction transaction)
		{
			base.Update(transaction);
		}

		/// <summary>
		/// The base cache files each value under this key, so Insert and Update of the same order,
		/// product and method land on one entry.
		/// </summary>
		protected override string GetKey (PmtsTransaction value)
		{
			return GetCacheKey(value);
		}

		private string GetCacheKey(PmtsTransaction transaction)
		{
			return GetCacheKey(transaction.OrderId, transaction.ProductCode, transaction.PayMethod);
		}

		private string GetCacheKey(string orderId, string productCode, PaymentMethod paymentMethod)
		{
			// Key is "orderId|productCode|methodName"; a '|' inside an order id or product code
			// could make two different triples share a key.
			return orderId + '|' + productCode + '|' + paymentMethod.Name;
		}
	}
}
