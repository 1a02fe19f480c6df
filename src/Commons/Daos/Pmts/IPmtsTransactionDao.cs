/*
 * Persistence for PmtsTransaction records, found by order id, product code and payment method
 * together.
 */
using Commons.Models.Pmts;

namespace Commons.Daos.Pmts {
	public interface IPmtsTransactionDao {
		PmtsTransaction Find(string orderId, string productCode, Models.Billing.PaymentMethod paymentMethod);
		void Insert(PmtsTransaction transaction);
		void Update(PmtsTransaction transaction);
	}
}
