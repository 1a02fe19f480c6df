/*
 * Adapter for the billing flow, with no pay-method arguments. After LateInit and async product
 * setup, a market purchase yields an IMarketOrder, payment notification turns it into a
 * BillingOrder, and that order is consumed. It raises the same pending-order and payments-dialog
 * events as the billing service.
 */
using System;
using System.Collections.Generic;

using Commons.Models.Billing;
using Commons.Utils;

namespace Commons.Services.Billing
{
    public interface IBillingServiceAdapter
    {
        event Action<IMarketOrder> PendingMarketOrder;
        event Action DialogPaymentsOpened;

        void LateInit();
        
        AsyncResult<bool> InitProducts(IList<BillingProduct> products);

        bool ShowsMarketError();

        bool ShowsPaymentsError();

        AsyncResult<IMarketOrder> BuyMarketProduct(BillingProduct product);

        AsyncResult<BillingOrder> NotifyPayments(IMarketOrder marketOrder, BillingProduct product, bool secure);

        AsyncResult<bool> Consume(BillingOrder billingOrder);
    }
}
