/*
 * Describes an order placed on a market through its order id, its product id, the product itself
 * and the payment method used.
 */
using Calnorex.Commons.Models.Billing.Products;
using Commons.Models.Billing;

namespace Calnorex.Commons.Models.Billing.Orders {
    public interface IMarketOrder {
        string OrderId { get; }
        string ProductId { get; }
        IBillingProduct Product { get; }
        PaymentMethod PaymentMethod { get; }
    }
}
