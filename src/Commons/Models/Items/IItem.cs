/*
 * Capable, info-mappable item with an id, an ItemDefinition and a TilePosition.
 */
using Commons.Models.Capabilities;
using Commons.Models.Definitions;
using Commons.Models.Grids;

namespace Commons.Models.Items {
	public interface IItem : ICapable, IInfoMappable {
		int Id { get; }
		ItemDefinition Definition { get; }
		TilePosition Position { get; }
	}
}
