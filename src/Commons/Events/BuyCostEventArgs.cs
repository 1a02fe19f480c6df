using System;

namespace Commons.Events
{
	/// <summary>
	/// Raised when a purchase cost is paid.
	/// </summary>
	public class BuyCostEventArgs : EventArgs
	{
	}
}
