/*
 * A* neighbour lookup: returns the tile positions next to one position, built through the given
 * PositionFactory.
 */
using System.Collections.Generic;
using Commons.Models.Grids;
using Commons.PathFinding.Util;
namespace Commons.PathFinding.Adjacency
{
    public interface IAStarAdjacency
    {
        List<TilePosition> GetNeighbors(TilePosition pos, PositionFactory positionFactory);
    }
}
