/*
 * A fixed map for trying the pathfinder: every tile with non-negative coordinates is walkable
 * except (0,3), (1,3) and (2,3), with no upper bound. Its neighbor rule matches GridMap's,
 * dropping any diagonal beside a blocked orthogonal tile.
 */
using Commons.Models.Grids;
using Commons.PathFinding.Adjacency;
using Commons.PathFinding.Util;
using System.Collections.Generic;

namespace Commons.PathFinding.Map.Implementation {

    public class TestMap : IAStarAdjacency, IAStarMap {

        public bool IsWalkable(int x, int y) {
            if (x < 0 || y < 0)
                return false;
            if (x == 0 && y == 3)
                return false;
            if (x == 1 && y == 3)
                return false;
            if (x == 2 && y == 3)
                return false;
            return true;
        }

        public List<TilePosition> GetNeighbors(TilePosition pos, PositionFactory positionFactory) {
            int x = pos.x;
            int y = pos.y;
            var tps = new List<TilePosition>();

            bool left = IsWalkable(x - 1, y);
            bool right = IsWalkable(x + 1, y);
            bool bottom = IsWalkable(x, y + 1);
            bool top = IsWalkable(x, y - 1);


            if (left) tps.Add(positionFactory.Create(x - 1, y));
            if (right) tps.Add(positionFactory.Create(x + 1, y));
            if (bottom) tps.Add(positionFactory.Create(x, y + 1));
            if (top) tps.Add(positionFactory.Create(x, y - 1));


            // From (1,2) the bottom tile (1,3) is blocked, so only the upper diagonals (0,1) and
            // (2,1) join (0,2), (2,2) and (1,1), five neighbors in all.
            if (left && bottom && IsWalkable(x - 1, y + 1)) tps.Add(positionFactory.Create(x - 1, y + 1));
            if (right && bottom && IsWalkable(x + 1, y + 1)) tps.Add(positionFactory.Create(x + 1, y + 1));
            if (right && top && IsWalkable(x + 1, y - 1)) tps.Add(positionFactory.Create(x + 1, y - 1));
            if (left && top && IsWalkable(x - 1, y - 1)) tps.Add(positionFactory.Create(x - 1, y - 1));

            return tps;
        }
    }
}
