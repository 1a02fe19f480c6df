using System;

namespace Commons.Events
{
	/// <summary>
	/// Raised when help arrives for an item.
	/// </summary>
	public class ReceiveHelpEventArgs : EventArgs
	{
	}
}
