using System;

namespace Commons.Events
{
	/// <summary>
	/// Raised when a timed transition ends.
	/// </summary>
	public class TransitionTimeCompleteEventArgs : EventArgs
	{
	}
}
