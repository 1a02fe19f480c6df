/*
 * Holds an AdColony-paid order. Unlike AdColonyMarketOrder, it keeps the product ID exactly as
 * passed in rather than reading it from the product, so the two may differ.
 */
using Commons.Services.Billing;

namespace Commons.Models.Billing.Orders
{
	public class AdColonyOrder : IMarketOrder
	{
		public PaymentMethod PayMethod
		{
			get { return PaymentMethod.AdColony; }
		}
		public string OrderId { get; private set; }
		public string ProductId { get; private set; }
		public BillingProduct Product { get; private set; }

		public AdColonyOrder(string orderId, string productId, BillingProduct product)
		{
			this.OrderId = orderId;
			this.ProductId = productId;
			this.Product = product;
		}
	}
}
