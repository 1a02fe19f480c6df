using System;

namespace Commons.Models.Grids {
	/// <summary>
	/// What an item takes of a tile. Two collisions clash when they share a flag; Block makes a
	/// tile unwalkable. Ground items (fields, paths) can be walked on, Solid ones cannot.
	/// </summary>
	[Flags]
	public enum TileCollision {
		None = 0,
		Ground = 1,
		Block = 2,
		Solid = Ground | Block
	}
}
