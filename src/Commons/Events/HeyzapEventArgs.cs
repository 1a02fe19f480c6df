using System;

namespace Commons.Events
{
	/// <summary>
	/// Raised through IIncentivizedVideoNetwork.OnChanged when a video network changes. Nothing in the
	/// game reads its members yet.
	/// </summary>
	public class HeyzapEventArgs : EventArgs
	{
	}
}
