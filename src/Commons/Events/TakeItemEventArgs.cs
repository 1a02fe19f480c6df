using System;

namespace Commons.Events
{
	/// <summary>
	/// Raised when an item is taken from stock.
	/// </summary>
	public class TakeItemEventArgs : EventArgs
	{
	}
}
