/*
 * Delegate type for the Changed events of GA dimension providers.
 */
using System;

namespace Commons.Models.Actions {
	public delegate void GADimensionChangeDelegate(object sender, EventArgs args);
}
