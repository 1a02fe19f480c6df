using System;

namespace Commons.Events
{
	/// <summary>
	/// Raised by a loading task container when one of its tasks changes state.
	/// </summary>
	public class LoadingTaskEventArgs : EventArgs
	{
	}
}
