/*
 * Holds an order whose payment method is always AdColony. ProductId is read from the stored
 * product on each access rather than kept separately.
 */
using Commons.Services.Billing;

namespace Commons.Models.Billing
{
	public class AdColonyMarketOrder : IMarketOrder
	{
		public PaymentMethod PayMethod
		{
			get { return PaymentMethod.AdColony; }
		}
		public string OrderId { get; private set; }
		public string ProductId { get { return Product.Id; } }
		public BillingProduct Product { get; private set; }

		public AdColonyMarketOrder(string orderId, BillingProduct product)
		{
			this.OrderId = orderId;
			this.Product = product;
		}
	}
}
