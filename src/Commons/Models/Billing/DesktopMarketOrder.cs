/*
 * Holds a Desktop-paid order by order ID and product ID only. The constructor leaves Product
 * unset, and nothing else in the class sets it, so it stays null.
 */
using Commons.Services.Billing;

namespace Commons.Models.Billing
{
	public class DesktopMarketOrder : IMarketOrder
	{
		public PaymentMethod PayMethod
		{
			get { return PaymentMethod.Desktop; }
		}
		public string OrderId { get; private set; }
		public string ProductId { get; private set; }
		public BillingProduct Product { get; private set; }

		public DesktopMarketOrder(string orderId, string productId)
		{
			this.OrderId = orderId;
			this.ProductId = productId;
		}
	}
}
