using System;

namespace Commons.Events
{
	/// <summary>
	/// Raised when an item changes state.
	/// </summary>
	public class ChangeStateEventArgs : EventArgs
	{
	}
}
