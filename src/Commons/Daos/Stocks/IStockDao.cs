/*
 * Loads the whole IStock, and fetches or saves individual IStockedItem entries by code.
 */
using Commons.Models.Stocks;

namespace Commons.Daos.Stocks {
	public interface IStockDao {
		IStock Get();
		IStockedItem GetStockedItem(int code);
		void Insert(IStockedItem stockedItem);
		void Update(IStockedItem stockedItem);
		void DeleteAll();
	}
}
