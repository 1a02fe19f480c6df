/*
 * Holds a Facebook-paid order; ProductId comes from the stored product's Id each time it is read.
 */
using Commons.Services.Billing;

namespace Commons.Models.Billing
{
	public class FacebookMarketOrder : IMarketOrder
	{
		public PaymentMethod PayMethod
		{
			get { return PaymentMethod.Facebook; }
		}
		public string OrderId { get; private set; }
		public BillingProduct Product { get; private set; }
		public string ProductId { get { return Product.Id; } }

		public FacebookMarketOrder(string orderId, BillingProduct product)
		{
			this.OrderId = orderId;
			this.Product = product;
		}
	}
}
