using System;

namespace Commons.Events
{
	/// <summary>
	/// Raised when an item is bought.
	/// </summary>
	public class BuyEventArgs : EventArgs
	{
	}
}
