using System;

namespace Commons.Events
{
	/// <summary>
	/// Raised when a stat is spent.
	/// </summary>
	public class SpendStatEventArgs : EventArgs
	{
	}
}
