using System;

namespace Calnorex.Commons.Events.Grids
{
	/// <summary>
	/// Raised when a grid is expanded.
	/// </summary>
	public class ExpandGridEventArgs : EventArgs
	{
	}
}
