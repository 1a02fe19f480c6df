using System;

namespace Commons.Events
{
	/// <summary>
	/// Raised when an item is placed.
	/// </summary>
	public class PlaceItemEventArgs : EventArgs
	{
	}
}
