/*
 * A* heuristic: the estimated integer cost from an origin tile to a destination tile.
 */
using Commons.Models.Grids;
namespace Commons.PathFinding.Heuristic
{
    public interface IAStarHeuristic
    {
        int GetEstimatedCost(TilePosition orig, TilePosition dest);
    }
}
