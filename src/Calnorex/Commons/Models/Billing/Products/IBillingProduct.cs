/*
 * Describes a product that can be bought: its id, type, amount, currency, price in cents as a
 * double and formatted price text. It also carries icon and atlas names, a payment method, and the
 * reward it grants as a trade value. Alongside the current amount and price it keeps the original
 * amount, the original price and an OriginalProduct reference, next to an IsPromo flag.
 */
using System;
using Calnorex.Commons.Models.Billing.Orders;
using Calnorex.Commons.Models.Trades;
using Commons.Models.Billing;

namespace Calnorex.Commons.Models.Billing.Products {
    public interface IBillingProduct {
        string Id { get; }
        string Type { get; }
        int Amount { get; }
        int OriginalAmount { get; }
        string Currency { get; }
        double PriceInCents { get; }
        double OriginalPriceInCents { get; }
        string FormattedPrice { get; set; }
        bool IsPromo { get; }
        string IconName { get; set; }
        string AtlasName { get; }
        PaymentMethod PaymentMethod { get; }
        IBillingProduct OriginalProduct { get; }
        ITradeValue Reward { get; }
    }
}
