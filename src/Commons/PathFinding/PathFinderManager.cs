/*
 * Lazily created shared holder of one AStarPathfinder, set up with ManhattanAStarHeuristic,
 * eight-way adjacency and the default cost calculator, and no initial map. Because the pathfinder
 * keeps the last map given, every caller shares that state.
 */
using Commons.Models.Grids;
using Commons.PathFinding.Adjacency.Implementation;
using Commons.PathFinding.Cost.Implentation;
using Commons.PathFinding.Heuristic.Implementation;
using Commons.PathFinding.Map;
using System.Collections.Generic;


namespace Commons.PathFinding {

    public class PathFinderManager {
        static PathFinderManager instance;

        AStarPathfinder _pathFinder;       

        private PathFinderManager() {
            // No map is set yet, so the first FindPath call must supply one.
            _pathFinder = new AStarPathfinder(new ManhattanAStarHeuristic(), new EightWayAStarAdjacency(), new DefaultAStarCostCalculator(), null, null);
        }
        
        public static PathFinderManager Instance {
            get {
                if (instance == null)
                    instance = new PathFinderManager();
                return instance;
            }
        }


        public List<TilePosition> FindPath(TilePosition orig, TilePosition dest, IAStarMap map) {
            return _pathFinder.FindPath(orig, dest, map);
        }
    }
}
