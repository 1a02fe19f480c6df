using Commons.Events;
using Commons.Models.Billing;
using Commons.Models.Pmts;
using Commons.Services.Billing;
using Commons.Services.Unity;
using Commons.Utils;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Commons.Game.Facades {
    /// <summary>
    /// Runs a purchase from the store order to the consumed order: the transaction is looked up or
    /// journaled, the payments server verifies the order, the reward is granted before the store
    /// consumes it, and a transaction already paid is never granted again. Store orders left
    /// pending (paid, not finished) are finished the same way when the store reports them.
    /// </summary>
    public class BillingFacade {
        public IBillingService BillingService {
            protected get;
            set;
        }

        public ICoroutineRunner CoroutineRunner {
            protected get;
            set;
        }

        /// <summary>
        /// Optional: the rewarded video manager and the providers it is started with.
        /// </summary>
        public AdVideoManager AdVideoManager {
            protected get;
            set;
        }

        public List<AdVideoInfo> AdVideos {
            protected get;
            set;
        }

        public void Init() {
            BillingService.PendingMarketOrder += OnPendingMarketOrder;
        }

        /// <summary>
        /// The catalogue needs a signed-in user; loading it also has the stores report their
        /// pending orders. The video providers are started for the signed-in user, whose id they
        /// pass on to the networks.
        /// </summary>
        public void OnAuthenticationDone(object sender, AuthenticationEventArgs e) {
            if (e.Success) {
                BillingService.GetProducts();
                if (AdVideoManager != null) {
                    AdVideoManager.InitProviders(AdVideos);
                }
            }
        }

        public AsyncResult<BillingOrder> BuyProduct(BillingProduct product) {
            AsyncResult<BillingOrder> result = new AsyncResult<BillingOrder>();
            CoroutineRunner.Execute(WaitAndBuy(product, result));
            return result;
        }

        private IEnumerator WaitAndBuy(BillingProduct product, AsyncResult<BillingOrder> result) {
            AsyncResult<IMarketOrder> marketOrder = BillingService.BuyMarketProduct(product);
            while (marketOrder.HasPendingResult) {
                yield return null;
            }
            if (marketOrder.HasError) {
                Debug.LogWarningFormat("Buy {0} failed: {1}", product.Id, marketOrder.Error);
                result.SetError(marketOrder.Error);
                yield break;
            }
            yield return WaitAndFinish(marketOrder.Data, product, result);
        }

        private void OnPendingMarketOrder(IMarketOrder order) {
            CoroutineRunner.Execute(WaitAndFinishPending(order));
        }

        private IEnumerator WaitAndFinishPending(IMarketOrder order) {
            // Orders that carry their product (ad videos) need no catalogue lookup.
            AsyncResult<BillingProduct> product = order.Product != null
                ? new AsyncResult<BillingProduct>(order.Product)
                : BillingService.GetProductById(order.ProductId);
            while (product.HasPendingResult) {
                yield return null;
            }
            if (product.HasError) {
                Debug.LogWarningFormat("Pending order {0} left for later: {1}", order.OrderId, product.Error);
                yield break;
            }
            yield return WaitAndFinish(order, product.Data, new AsyncResult<BillingOrder>());
        }

        private IEnumerator WaitAndFinish(IMarketOrder order, BillingProduct product, AsyncResult<BillingOrder> result) {
            PaymentMethod method = PaymentMethod.GetByName(product.PayMethod);
            PmtsTransaction transaction = BillingService.FindTransaction(order.OrderId, product.Id, method);
            if (transaction == null) {
                transaction = new PmtsTransaction(order.OrderId, product.Id, method);
                transaction.ChargedOn = DateTimeHelper.Current();
                BillingService.CreateTransaction(transaction);
            }

            BillingOrder billingOrder;
            // A PIN's journal key is the code itself: a used one goes to the server, which refuses it.
            if (transaction.PayedOn == null || method == PaymentMethod.Pin) {
                AsyncResult<BillingOrder> notified = BillingService.NotifyPayments(order, product);
                while (notified.HasPendingResult) {
                    yield return null;
                }
                if (notified.HasError) {
                    Debug.LogWarningFormat("Order {0} not verified: {1}", order.OrderId, notified.Error);
                    result.SetError(notified.Error);
                    yield break;
                }
                billingOrder = notified.Data;
                BillingService.ProcessOrder(billingOrder);
                transaction.PayedOn = DateTimeHelper.Current();
                BillingService.UpdateTransaction(transaction);
            } else {
                Debug.LogFormat("Order {0} was granted on {1}: not granted again", order.OrderId, transaction.PayedOn);
                billingOrder = new BillingOrder(product, order, null);
            }

            if (transaction.ConsumedOn == null) {
                AsyncResult<bool> consumed = BillingService.Consume(billingOrder);
                while (consumed.HasPendingResult) {
                    yield return null;
                }
                if (consumed.HasError) {
                    // Granted but not consumed: the store reports it again as pending.
                    Debug.LogWarningFormat("Order {0} not consumed: {1}", order.OrderId, consumed.Error);
                } else {
                    transaction.ConsumedOn = DateTimeHelper.Current();
                    BillingService.UpdateTransaction(transaction);
                }
            }
            result.FillData(billingOrder);
        }
    }
}
