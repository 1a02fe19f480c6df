using Commons.Models.Grids;
using Commons.Models.Items;

namespace Commons.Models.Capabilities {
	/// <summary>
	/// Where one item lies: its grid, its top-left tile (null while stocked) and its place in a
	/// stack. The grid service sets StackLimit from the definition.
	/// </summary>
	public class Placeable : IPlaceable {
		public Placeable(PlaceableDefinition definition, TilePosition position, int gridCode) {
			Definition = definition;
			Position = position;
			GridCode = gridCode;
		}

		public string Name {
			get { return "placeable"; }
		}

		public PlaceableDefinition Definition { get; protected set; }
		public TilePosition Position { get; set; }
		public int GridCode { get; set; }
		public StackLimit StackLimit { get; set; }
		public Item Item { get; protected set; }

		public void SetCapable(Item capable) {
			Item = capable;
		}
	}
}
