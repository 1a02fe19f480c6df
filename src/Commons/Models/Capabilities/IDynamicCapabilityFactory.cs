/*
 * Creates an IDynamicCapability for a given id, item definition and tile position, using an info
 * dictionary plus extra arguments.
 */
using System.Collections.Generic;
using Commons.Models.Definitions;
using Commons.Models.Grids;

namespace Commons.Models.Capabilities { 
	public interface IDynamicCapabilityFactory {
		IDynamicCapability CreateCapability(int id, IItemDefinition definition, TilePosition position, Dictionary<string, object> info, params object[] extraInfo);
	}
}
