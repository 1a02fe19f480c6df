/*
 * Read-only grid view: tile lookup, walkability and Dimension.
 */
namespace Commons.Models.Grids {
	public interface IGridData {
		ITile GetTileAt( int x, int y );
		bool IsWalkable( int x, int y );
		Dimension Dimension { get; }
	}
}
