using Commons.Models.Grids;

namespace Commons.PathFinding.Util {
    /// <summary>
    /// Creates the positions the path finder and its adjacencies work with.
    /// </summary>
    public class PositionFactory {
        public TilePosition Create(int x, int y) {
            return new TilePosition(x, y);
        }
    }
}
