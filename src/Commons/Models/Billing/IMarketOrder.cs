using Commons.Services.Billing;

namespace Commons.Models.Billing
{
    /// <summary>
    /// Shared shape of an order from any payment channel.
    /// </summary>
    public interface IMarketOrder
    {

        PaymentMethod PayMethod { get; }

        string OrderId { get; }

        string ProductId { get; }

        BillingProduct Product { get; }

    }
}
