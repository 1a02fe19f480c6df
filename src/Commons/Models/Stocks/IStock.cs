/*
 * Collection of stocked items keyed by an int code, reached through a lookup method or an indexer.
 */
using System.Collections.Generic;

namespace Commons.Models.Stocks {
	public interface IStock {
		IEnumerable<IStockedItem> GetStockedItems();
		IStockedItem GetStockedItem(int code);
		void AddStockedItem(IStockedItem stockedItem);
		IStockedItem this[int code] { get; set; }
	}
}
