/*
 * Billing and ad-video adapter with no store behind it. Initialising products, LateInit and
 * Consume always succeed immediately or do nothing. Buying, notifying payments and requesting an
 * ad-video product always return results already marked with an error, so callers see failure
 * without any wait. It implements both IAdVideoProvider and IBillingServiceAdapter, so one
 * instance can fill either role.
 */
using Commons.Backend;
using Commons.Models.Billing;
using Commons.Services.Unity;
using Commons.Services.Users;
using Commons.Utils;
using System;
using System.Collections.Generic;

namespace Commons.Services.Billing.Desktop
{
    public class NullStoreAdapter : IAdVideoProvider, IBillingServiceAdapter
    {
        public event Action<IMarketOrder> PendingMarketOrder;
        public event Action DialogPaymentsOpened;
        public IPaymentsConnector PaymentsConnector { private get; set; }
        public IUserService UserService { private get; set; }
        public ICoroutineRunner CoroutineRunner { private get; set; }

        public void LateInit()
        {
        }

        /// <summary>
        /// Reports success at once, so BillingService can still publish the catalogue when this
        /// adapter is registered.
        /// </summary>
        public AsyncResult<bool> InitProducts(IList<BillingProduct> products)
        {
            return new AsyncResult<bool>(true);
        }

        public bool ShowsMarketError()
        {
            return false;
        }

        public bool ShowsPaymentsError()
        {
            return false;
        }

        /// <summary>
        /// Returns a result already in the error state, with no pending phase.
        /// </summary>
        public AsyncResult<IMarketOrder> BuyMarketProduct(BillingProduct product)
        {
            AsyncResult<IMarketOrder> asyncResult = new AsyncResult<IMarketOrder>();
            asyncResult.SetError("BuyProduct not allowed in NullStoreAdapter");
            return asyncResult;
        }

        public AsyncResult<BillingOrder> NotifyPayments(IMarketOrder marketOrder, BillingProduct product, bool secure)
        {
            AsyncResult<BillingOrder> asyncResult = new AsyncResult<BillingOrder>();
            asyncResult.SetError("NotifyPayments not allowed in NullStoreAdapter");
            return asyncResult;
        }

        public AsyncResult<bool> Consume(BillingOrder billingOrder)
        {
            return new AsyncResult<bool>(true);
        }

        public void InitProvider(AdVideoInfo info)
        {
        }

        /// <summary>
        /// Always fails regardless of zone.
        /// </summary>
        public AsyncResult<BillingProduct> GetAvailableProduct(string zone)
        {
            AsyncResult<BillingProduct> asyncResult = new AsyncResult<BillingProduct>();
            asyncResult.SetError("Null implementation");
            return asyncResult;
        }
    }
}
