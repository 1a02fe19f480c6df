using System;

namespace Commons.Events
{
	/// <summary>
	/// Raised when a market reward is given.
	/// </summary>
	public class MarketRewardEventArgs : EventArgs
	{
	}
}
