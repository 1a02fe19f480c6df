using System;

namespace Commons.Events
{
	/// <summary>
	/// Raised when a buyer gives its reward.
	/// </summary>
	public class BuyerRewardEventArgs : EventArgs
	{
	}
}
