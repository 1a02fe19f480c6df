/*
 * Acts as both walkability map and neighbor source for moving one item on a grid, so
 * AStarPathfinder.FindPath takes it for both roles. A tile counts as walkable when the grid allows
 * moving the item there.
 */
using Commons.Models.Grids;
using Commons.Models.Items;
using Commons.PathFinding.Adjacency;
using Commons.PathFinding.Util;
using System.Collections.Generic;

namespace Commons.PathFinding.Map.Implementation {

    public class GridMap : IAStarAdjacency, IAStarMap {

        private IGrid _grid;
        private Item _item;

        public GridMap( IGrid grid, Item item) {
            _grid = grid;
            _item = item;
        }

        public bool IsWalkable(int x, int y) {
            return _grid.CanMoveItemAt(_item, new TilePosition(x, y));
        }

        public List<TilePosition> GetNeighbors(TilePosition pos, PositionFactory positionFactory) {
            int x = pos.x;
            int y = pos.y;
            List<TilePosition> tps = new List<TilePosition>();

            bool left = IsWalkable(x - 1, y);
            bool right = IsWalkable(x + 1, y);
            bool bottom = IsWalkable(x, y + 1);
            bool top = IsWalkable(x, y - 1);


            // Orthogonal neighbors are kept only when walkable, in the order left, right, bottom,
            // top.
            if (left) tps.Add(positionFactory.Create(x - 1, y));
            if (right) tps.Add(positionFactory.Create(x + 1, y));
            if (bottom) tps.Add(positionFactory.Create(x, y + 1));
            if (top) tps.Add(positionFactory.Create(x, y - 1));


            // A diagonal is kept only when it and both orthogonal tiles beside it are walkable, so
            // routes never cut a blocked corner; at (5,5) with (4,5) blocked, neither (4,4) nor
            // (4,6) is offered.
            if (left && bottom && IsWalkable(x - 1, y + 1)) tps.Add(positionFactory.Create(x - 1, y + 1));
            if (right && bottom && IsWalkable(x + 1, y + 1)) tps.Add(positionFactory.Create(x + 1, y + 1));
            if (right && top && IsWalkable(x + 1, y - 1)) tps.Add(positionFactory.Create(x + 1, y - 1));
            if (left && top && IsWalkable(x - 1, y - 1)) tps.Add(positionFactory.Create(x - 1, y - 1));

            return tps;
        }
    }

}
