using System;

namespace Commons.Events
{
	/// <summary>
	/// Raised when help for an item is cancelled.
	/// </summary>
	public class CancelHelpEventArgs : EventArgs
	{
	}
}
