/*
 * Declares storage for payment transactions, found by order id, product code and payment method
 * together, with separate Insert and Update calls.
 */
using Commons.Models.Billing;
using PaymentTransaction = Commons.Models.Pmts.PmtsTransaction;

namespace Calnorex.Commons.Daos.Billing {
    public interface IPaymentTransactionDao {
        PaymentTransaction Find(string orderId, string productCode, PaymentMethod paymentMethod);
        void Insert(PaymentTransaction transaction);
        void Update(PaymentTransaction transaction);
    }
}
