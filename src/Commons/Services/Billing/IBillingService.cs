/*
 * Billing flow, chained through the types. Products are fetched asynchronously. BuyMarketProduct
 * yields an IMarketOrder, which NotifyPayments turns into a BillingOrder; that order is then
 * processed and consumed. Pending market orders and the opening of the payments dialog arrive as
 * events. Transactions are found by order id, product code and payment method, then created or
 * updated. Error strings are checked per pay method, mapped with TryToGetPayError or formatted,
 * where status defaults to null and errorCode to -1.
 */
using System;
using System.Collections.Generic;

using Commons.Models.Billing;
using Commons.Models.Pmts;
using Commons.Models.Promotions;
using Commons.Utils;

namespace Commons.Services.Billing
{
    public interface IBillingService
    {
        event Action<IMarketOrder> PendingMarketOrder;

        event Action DialogPaymentsOpened;

        Promotion Promotion { get; set; }
        
        PmtsTransaction FindTransaction(string orderId, string productCode, PaymentMethod paymentMethod);

        void CreateTransaction(PmtsTransaction transaction);

        void UpdateTransaction(PmtsTransaction transaction);

        AsyncResult<BillingProduct> GetProductById(string productId, bool secure = true);

        AsyncResult<IList<BillingProduct>> GetProducts(bool secure = true);

        bool ShowsMarketError(string payMethod);

        bool ShowsPaymentsError(string payMethod);

        bool TryToGetPayError(string error, out string payError);

        AsyncResult<IMarketOrder> BuyMarketProduct(BillingProduct product);

        AsyncResult<BillingOrder> NotifyPayments(IMarketOrder marketOrder, BillingProduct product, bool secure = true);

        void ProcessOrder(BillingOrder order);

        AsyncResult<bool> Consume(BillingOrder billingOrder);

        string GetErrorFormatted(string error, string status = null, int errorCode = -1);
    }
}
