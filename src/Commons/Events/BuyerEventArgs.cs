using System;

namespace Commons.Events
{
	/// <summary>
	/// Raised when a buyer wakes or sleeps.
	/// </summary>
	public class BuyerEventArgs : EventArgs
	{
	}
}
