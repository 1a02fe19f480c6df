using System;

namespace Commons.Models.Items.Events
{
	/// <summary>
	/// Raised when an item plays an animation.
	/// </summary>
	public class ItemAnimationEventArgs : EventArgs
	{
	}
}
