/*
 * Estimates the remaining cost as 10 times the larger absolute coordinate difference: from (3,1)
 * to (0,5) that is 10 * max(3, 4) = 40.
 */
using System;
using Commons.Models.Grids;

namespace Commons.PathFinding.Heuristic.Implementation {

    public class ManhattanAStarHeuristic : IAStarHeuristic {

        public int GetEstimatedCost(TilePosition orig, TilePosition dest) {
            int dx = orig.x - dest.x;
            int dy = orig.y - dest.y;

            return (10 * Math.Max(dx >= 0 ? dx : -dx, dy >= 0 ? dy : -dy));
        }
    }
}
