using Commons.Services.Billing;

namespace Commons.Models.Billing {
	/// <summary>
	/// Store order: order id, product and how it was paid.
	/// </summary>
	public interface IMarketOrder {
		string OrderId { get; }
		string ProductId { get; }
		BillingProduct Product { get; }
		PaymentMethod PayMethod { get; }
	}
}
