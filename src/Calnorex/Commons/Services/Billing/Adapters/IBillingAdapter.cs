using System.Collections.Generic;
using Calnorex.Commons.Models.Billing.Orders;
using Calnorex.Commons.Models.Billing.Products;
using Calnorex.Commons.Utils.Threading;
using Commons.Utils;
using Commons.Services.Billing;

namespace Calnorex.Commons.Services.Billing.Adapters {
    /// <summary>
    /// One store integration; InitProducts must complete before products can be bought.
    /// </summary>
    public interface IBillingAdapter {

        AsyncResult<bool> InitProducts(IList<IBillingProduct> products);

        AsyncResult<IMarketOrder> BuyMarketProduct(IBillingProduct product);

        AsyncResult<BillingOrder> NotifyPayments(IMarketOrder marketOrder, IBillingProduct product);

        AsyncResult<bool> Consume(BillingOrder billingOrder);

        /// <summary>
        /// Determines whether the given exception is handled by this or not.
        /// </summary>
        /// <returns></returns>
        bool HandlesMarketError();

        /// <summary>
        /// Determines whether the given exception is handled by this or not.
        /// </summary>
        /// <returns></returns>
        bool HandlesPaymentsError();
    }

    
}
