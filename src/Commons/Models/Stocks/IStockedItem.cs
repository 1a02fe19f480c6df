/*
 * Stocked item with a code and a quantity that is changed by increase and decrease.
 */
namespace Commons.Models.Stocks {
	public interface IStockedItem {
		int Code { get; }
		int Quantity { get; }
		void Increase(int quantity);
		void Decrease(int quantity);
	}
}
