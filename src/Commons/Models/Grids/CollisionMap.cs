namespace Commons.Models.Grids {
	/// <summary>
	/// Collision of the tiles an item covers; every tile of the footprint gets the same one.
	/// </summary>
	public class CollisionMap {
		public CollisionMap(TileCollision collision) {
			Collision = collision;
		}

		public TileCollision Collision { get; protected set; }
	}
}
