using System;

namespace Commons.Events
{
	/// <summary>
	/// Raised when a placed item moves.
	/// </summary>
	public class MoveItemEventArgs : EventArgs
	{
	}
}
