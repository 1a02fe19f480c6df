using System;

namespace Commons.Events
{
	/// <summary>
	/// Raised when a buyer is sent away.
	/// </summary>
	public class DispatchBuyerEventArgs : EventArgs
	{
	}
}
