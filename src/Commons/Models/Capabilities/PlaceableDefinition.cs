using System;
using System.Collections.Generic;
using Commons.Models.Definitions;
using Commons.Models.Grids;

namespace Commons.Models.Capabilities {
	/// <summary>
	/// Footprint, collision and stacking of the items of a definition. Each item gets a Placeable
	/// on the grid named by its info key "gridCode" (grid 1, the farm, when absent).
	/// </summary>
	public class PlaceableDefinition : IPlaceableDefinition {
		public PlaceableDefinition(int width, int length, TileCollision collision) {
			Width = width;
			Length = length;
			CollisionMap = new CollisionMap(collision);
			StackLimits = new List<StackLimitDefinition>();
			Moveable = true;
		}

		public string Name {
			get { return "placeable"; }
		}

		public CollisionMap CollisionMap { get; set; }
		public bool Moveable { get; set; }
		public bool Rotatable { get; set; }
		public bool Multiplace { get; set; }
		public int Width { get; protected set; }
		public int Length { get; protected set; }
		public List<StackLimitDefinition> StackLimits { get; set; }

		public IDynamicCapability CreateCapability(int id, IItemDefinition definition, TilePosition position, Dictionary<string, object> info, params object[] extraInfo) {
			object gridCode;
			return new Placeable(this, position, info != null && info.TryGetValue("gridCode", out gridCode) ? Convert.ToInt32(gridCode) : 1);
		}
	}
}
