/*
 * Capability of an Item that holds a settable grid TilePosition.
 */
using Commons.Models.Grids;
using Commons.Models.Items;

namespace Commons.Models.Capabilities {

	public interface IPlaceable : ICapability, IDynamicCapability, ICapableAware<Item> {
		TilePosition Position { get; set; }
	}
}
