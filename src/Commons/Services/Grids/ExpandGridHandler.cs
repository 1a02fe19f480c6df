/*
 * Event handler signature taking a sender and ExpandGridEventArgs for grid expansion.
 */
using Calnorex.Commons.Events.Grids;

namespace Commons.Services.Grids
{
	public delegate void ExpandGridHandler(object sender, ExpandGridEventArgs e);
}
