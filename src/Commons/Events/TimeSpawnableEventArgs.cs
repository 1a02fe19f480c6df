using System;

namespace Commons.Events
{
	/// <summary>
	/// Raised when a time-spawnable item appears.
	/// </summary>
	public class TimeSpawnableEventArgs : EventArgs
	{
	}
}
