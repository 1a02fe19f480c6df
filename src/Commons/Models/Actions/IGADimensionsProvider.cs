/*
 * Provides GA dimension values keyed by int index and signals changes through Changed.
 */
using System.Collections.Generic;

namespace Commons.Models.Actions {
	public interface IGADimensionsProvider {
		event GADimensionChangeDelegate Changed;
		Dictionary<int, string> Provide();
	}
}
