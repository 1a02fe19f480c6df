using System;

namespace Commons.Events
{
	/// <summary>
	/// Raised when a market cost is paid.
	/// </summary>
	public class MarketCostEventArgs : EventArgs
	{
	}
}
