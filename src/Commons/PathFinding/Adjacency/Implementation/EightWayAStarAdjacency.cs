/*
 * Lists the eight surrounding positions of a tile, orthogonal first and then diagonal, without
 * consulting any map, so blocked or negative-coordinate tiles are included. FindPath replaces it
 * whenever the given map also implements IAStarAdjacency.
 */
using Commons.Models.Grids;
using Commons.PathFinding.Map;
using Commons.PathFinding.Util;
using System.Collections.Generic;


namespace Commons.PathFinding.Adjacency.Implementation {
    public class EightWayAStarAdjacency : IAStarAdjacency {
        public List<TilePosition> GetNeighbors(TilePosition pos, PositionFactory positionFactory) {
            int x = pos.x;
            int y = pos.y;
            List<TilePosition> tps = new List<TilePosition>();

            tps.Add(positionFactory.Create(x + 1, y));
            tps.Add(positionFactory.Create(x - 1, y));
            tps.Add(positionFactory.Create(x, y + 1));
            tps.Add(positionFactory.Create(x, y - 1));
            tps.Add(positionFactory.Create(x - 1, y - 1));
            tps.Add(positionFactory.Create(x + 1, y - 1));
            tps.Add(positionFactory.Create(x - 1, y + 1));
            tps.Add(positionFactory.Create(x + 1, y + 1));

            return tps;
        }
    }
}
