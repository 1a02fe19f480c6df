using System;

namespace Commons.Events
{
	/// <summary>
	/// Raised when a market is entered or left.
	/// </summary>
	public class MarketEventArgs : EventArgs
	{
	}
}
