using System;

namespace Commons.Events
{
	/// <summary>
	/// Raised when the skin changes.
	/// </summary>
	public class SkinChangedEventArgs : EventArgs
	{
	}
}
