using System;

namespace Commons.Events
{
	/// <summary>
	/// Raised through AwakeHandler and AsleepHandler when a time machine wakes up or falls asleep.
	/// </summary>
	public class TimeMachineEventArgs : EventArgs
	{
	}
}
