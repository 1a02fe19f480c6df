using Commons.Services.Billing;

namespace Commons.Models.Billing
{
    /// <summary>
    /// Shared shape of an order from any payment channel.
    /// Store order: order id, product and how it was paid.
    /// </summary>
    public interface IMarketOrder
    {

        PaymentMethod PayMethod { get; }

        string OrderId { get; }

        string ProductId { get; }

        BillingProduct Product { get; }

    }
}
