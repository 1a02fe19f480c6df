/*
 * Mutable set of fields for one analytics transaction, filled by assignment after construction.
 * The Android tracker passes all seven fields, in declaration order, to sendTransaction.
 */
namespace Commons.Models.Actions.Definitions {
	public class GATransactionData {
		public string TransactionId;

		public string Affiliation;

		public string ProductId;

		public string ProductName;

		/// <summary>
		/// A long, unlike the double price in the Facebook transaction data.
		/// </summary>
		public long ProductPrice;

		public string ProductCurrency;

		public string ProductCategory;
		
		public GATransactionData () {}

		public override string ToString() {
			return string.Format("[GATransactionData Tx={0} Affiliation={1} Id={2} Name={3} Category={4} Price={5} {6}]", TransactionId, Affiliation, ProductId, ProductName, ProductCategory, ProductPrice, ProductCurrency);
		}
	}
}
