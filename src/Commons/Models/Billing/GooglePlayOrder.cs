/*
 * Holds a GooglePlay-paid order, storing the purchase data and signature strings as given. Product
 * is never set, so it stays null.
 */
using Commons.Services.Billing;

namespace Commons.Models.Billing
{
	public class GooglePlayOrder : IMarketOrder
	{
		public PaymentMethod PayMethod
		{
			get { return PaymentMethod.GooglePlay; }
		}
		public string OrderId { get; private set; }
		public string ProductId { get; private set; }
		public string Data { get; private set; }
		public string Signature { get; private set; }
		public BillingProduct Product { get; private set; }

		public GooglePlayOrder(string orderId, string productId, string data, string signature)
		{
			this.OrderId = orderId;
			this.ProductId = productId;
			this.Data = data;
			this.Signature = signature;
		}
	}
}
