using System;

namespace Commons.Events
{
	/// <summary>
	/// Raised when a buyer arrives.
	/// </summary>
	public class ReceiveBuyerEventArgs : EventArgs
	{
	}
}
