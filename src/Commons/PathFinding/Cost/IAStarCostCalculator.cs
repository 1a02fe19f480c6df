/*
 * A* step cost between two tile positions, returned as an integer.
 */
using Commons.Models.Grids;
namespace Commons.PathFinding.Cost
{
    public interface IAStarCostCalculator
    {
        int GetCost(TilePosition pos1, TilePosition pos2);
    }
}
