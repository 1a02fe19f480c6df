using System;

namespace Commons.Events
{
	/// <summary>
	/// Raised when an item turns into another.
	/// </summary>
	public class TransformItemEventArgs : EventArgs
	{
	}
}
