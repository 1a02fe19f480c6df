/*
 * Step cost for adjacent tiles: 10 for an orthogonal step and 14 for a diagonal step, whose x and
 * y differences add up to 2.
 */
using Commons.Models.Grids;
using Commons.PathFinding.Map;
using System;

namespace Commons.PathFinding.Cost.Implentation {

    public class DefaultAStarCostCalculator : IAStarCostCalculator {


        public int GetCost(TilePosition pos1, TilePosition pos2) {
            int difference = Math.Abs(pos1.x - pos2.x) + Math.Abs(pos1.y - pos2.y);

            return difference > 1 ? 14 : 10;
        }

    }
}
