using System;

namespace Commons.Events
{
	/// <summary>
	/// Raised when a stat is earned.
	/// </summary>
	public class EarnStatEventArgs : EventArgs
	{
	}
}
