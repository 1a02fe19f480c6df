/*
 * Holds a purchase's price and currency code. The Android tracker turns them into a BigDecimal and
 * a java.util.Currency for logPurchase.
 */
namespace Commons.Models.Actions.Definitions {
	
	public class FBTransactionData {
		public FBTransactionData(double price, string currency) {
			this.ProductPrice = price;
			this.ProductCurrency = currency;
		}

		public double ProductPrice { get; protected set; }
		public string ProductCurrency { get; protected set; }

		public override string ToString() {
			return string.Format("[FBTransactionData Price={0}, Currency={1}]", ProductPrice, ProductCurrency);
		}
	}
}
