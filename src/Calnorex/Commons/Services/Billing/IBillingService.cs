/*
 * Billing front that combines transaction and promotion persistence with the asynchronous purchase
 * flow. The signatures chain the steps of a purchase. A product is listed or looked up by id, and
 * BuyMarketProduct turns it into a market order. NotifyPayments takes that order with its product
 * and yields a billing order, which Consume then takes. ProcessOrder handles a billing order
 * synchronously and returns nothing.
 */
using System.Collections.Generic;
using Calnorex.Commons.Models.Billing;
using Calnorex.Commons.Models.Billing.Orders;
using Calnorex.Commons.Models.Billing.Products;
using Calnorex.Commons.Utils.Threading;
using Commons.Utils;
using BillingOrder = Commons.Services.Billing.BillingOrder;
using PaymentMethod = Commons.Models.Billing.PaymentMethod;
using PaymentTransaction = Commons.Models.Pmts.PmtsTransaction;
using Promotion = Commons.Models.Promotions.Promotion;

namespace Calnorex.Commons.Services.Billing {
    public interface IBillingService {
        
        /// <summary>
        /// Transactions are found by the same three keys that the payment transaction DAO uses.
        /// </summary>
        PaymentTransaction FindTransaction(string orderId, string productCode, PaymentMethod paymentMethod);

        void CreateTransaction(PaymentTransaction transaction);

        void UpdateTransaction(PaymentTransaction transaction);

        Promotion GetPromotion();

        void SetPromotion(Promotion promotion);

        AsyncResult<IList<IBillingProduct>> GetProducts();
        
        AsyncResult<IBillingProduct> GetProductById(string productId);

        AsyncResult<IMarketOrder> BuyMarketProduct(IBillingProduct product);

        AsyncResult<BillingOrder> NotifyPayments(IMarketOrder marketOrder, IBillingProduct product);

        void ProcessOrder(BillingOrder order);

        AsyncResult<bool> Consume(BillingOrder billingOrder);

        /// <summary>
        /// These error queries take a payment method, whereas the billing adapter's versions take
        /// no arguments.
        /// </summary>
        bool HandlesMarketError(PaymentMethod paymentMethod);
        bool HandlesPaymentsError(PaymentMethod paymentMethod);
    }
}
