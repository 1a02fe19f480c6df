using System;

namespace Commons.Events
{
	/// <summary>
	/// Raised when an item goes into stock.
	/// </summary>
	public class StockItemEventArgs : EventArgs
	{
	}
}
