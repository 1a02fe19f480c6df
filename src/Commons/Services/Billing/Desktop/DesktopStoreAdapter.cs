/*
 * Simulates a store without any backend. A purchase completes after a fixed delay with a random
 * order id, while product initialisation, payment notification and consumption succeed at once.
 * LateInit must be called before InitProducts, which otherwise throws InvalidOperationException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Commons.Backend;
using Commons.Models.Billing;
using Commons.Services.Unity;
using Commons.Utils;
using UnityEngine;

namespace Commons.Services.Billing.Desktop
{
    public class DesktopStoreAdapter : IBillingServiceAdapter
    {
        /// <summary>
        /// Delay in seconds used by WaitForSeconds, so it follows Unity's scaled game time; a time
        /// scale of zero leaves purchases pending.
        /// </summary>
        private const float BUY_TIME = 2.0f;

        private bool lateInitRun = false;

        public event Action<IMarketOrder> PendingMarketOrder;
        public event Action DialogPaymentsOpened;

        public ICoroutineRunner CoroutineRunner { private get; set; }
        public IPaymentsConnector PaymentsConnector { private get; set; }

        public void LateInit()
        {
            lateInitRun = true;
        }

        public AsyncResult<bool> InitProducts(IList<BillingProduct> products)
        {
            if (!lateInitRun)
            {
                throw new InvalidOperationException("InitProducts was called before LateInit");
            }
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

        public AsyncResult<IMarketOrder> BuyMarketProduct(BillingProduct product)
        {
            AsyncResult<IMarketOrder> asyncResult = new AsyncResult<IMarketOrder>();
            // The coroutine fills the returned result later; callers must poll HasPendingResult.
            CoroutineRunner.Execute(WaitAndBuy(asyncResult, product, BUY_TIME));
            return asyncResult;
        }

        private IEnumerator WaitAndBuy(AsyncResult<IMarketOrder> asyncResult, BillingProduct product, float buyTime)
        {
            yield return new WaitForSeconds(buyTime);
            // The ten-character random string stands in for a store order id; it is not checked
            // for uniqueness.
            string orderId = RandomHelper.GenerateRandomString(10);
            asyncResult.FillData(new DesktopMarketOrder(orderId, product.Id));
        }

        public AsyncResult<BillingOrder> NotifyPayments(IMarketOrder marketOrder, BillingProduct product, bool secure)
        {
            // Wraps the order immediately, with a null third argument for BillingOrder.
            return new AsyncResult<BillingOrder>(new BillingOrder(product, marketOrder, null));
        }

        public AsyncResult<bool> Consume(BillingOrder billingOrder)
        {
            return new AsyncResult<bool>(true);
        }
    }
}
