/*
 * Persistence contract for BuyOrder records keyed by an int code, with full listing, a nullable
 * per-order counter lookup and bulk delete.
 */
using System.Collections.Generic;
using Commons.Models.Buyers;

namespace Commons.Daos.Buyers {
	public interface IBuyOrderDao {
		IEnumerable<BuyOrder> GetAll();
		BuyOrder Get(int code);
		int? GetCounter(int buyOrderCode);
		void Insert(BuyOrder buyOrder);
		int Update(BuyOrder buyOrder);
		void Delete(int buyOrderCode);
		void DeleteAll();
	}
}
