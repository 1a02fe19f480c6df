/*
 * Placement capability: footprint width and length, collision map, stack limits, and flags for
 * moving, rotating and multiple placement; it also creates dynamic capabilities.
 */
using System.Collections.Generic;
using Commons.Models.Definitions;
using Commons.Models.Grids;

namespace Commons.Models.Capabilities {
	public interface IPlaceableDefinition : ICapability, IDynamicCapabilityFactory {
		CollisionMap CollisionMap { get; set; }
		bool Moveable { get; }
		bool Rotatable { get; }
		bool Multiplace { get; }
		int Width { get; }
		int Length { get; }
		List<StackLimitDefinition> StackLimits { get; set; }
	}
}
