using System;

namespace Commons.Events
{
	/// <summary>
	/// Raised when a tutorial changes state (shown, advanced, completed).
	/// </summary>
	public class TutorialEventArgs : EventArgs
	{
	}
}
