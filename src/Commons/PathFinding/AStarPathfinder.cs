/*
 * Finds a tile route on a grid with an A* search whose heuristic, neighbor rule, step cost and
 * walkability map are all supplied from outside. FindPath sets the map, turns the destination into
 * a 1x1 rectangle and runs FindPathToItemRectangle, which picks a target tile, expands nodes from
 * a priority queue and rebuilds the route with GetPath, giving each step an orientation from
 * GetOrientation. The stored map and adjacency persist between calls, so later searches reuse the
 * last map given.
 */
using Commons.Collections;
using Commons.Geom;
using Commons.Models.Grids;
using Commons.PathFinding.Adjacency;
using Commons.PathFinding.Cost;
using Commons.PathFinding.Heuristic;
using Commons.PathFinding.Map;
using Commons.PathFinding.Util;
using System.Collections.Generic;


namespace Commons.PathFinding {
    public class AStarPathfinder {
        private PositionFactory _positionFactory;
        private PriorityQueue _open;
        private IAStarHeuristic _heuristic;
        private IAStarAdjacency _adjacency;
        private IAStarCostCalculator _costCalc;
        private IAStarMap _map;

        /// <summary>
        /// _map may be null here; IsWalkable dereferences it, so a search needs a map from this
        /// constructor or from FindPath first. A null position factory is replaced by a new one.
        /// </summary>
        public AStarPathfinder(IAStarHeuristic heuristic, IAStarAdjacency adjacency, IAStarCostCalculator costCalc, IAStarMap map, PositionFactory positionFactory) {
            _heuristic = heuristic;
            _adjacency = adjacency;
            _costCalc = costCalc;
            _map = map;
            _positionFactory = positionFactory == null ? new PositionFactory() : positionFactory;
        }

        /// <summary>
        /// A non-null map replaces the stored one and stays in use for later calls; a map that is
        /// also an adjacency replaces the adjacency too. The destination becomes a 1x1 rectangle
        /// with no desired position.
        /// </summary>
        public List<TilePosition> FindPath(TilePosition orig, TilePosition dest, IAStarMap map) {
            if (map != null) {
                _map = map;
                _adjacency = map as IAStarAdjacency ?? _adjacency;
            }
            // Passing false makes tiles above or left of the destination only a fallback route,
            // never the end of the search.
            return FindPathToItemRectangle(orig, new Rectangle(dest.x, dest.y, 1, 1), null, false);
        }


        /**
       * Main search routine - search from the origin towards the destination rectangle
       */
        private List<TilePosition> FindPathToItemRectangle(TilePosition orig, Rectangle destRect, TilePosition desiredPos, bool considerWorstDestAsBest) {
            //created an open PriorityQueue with suggested initial size for queue
            PriorityQueue open = new PriorityQueue(200000);

            // These two maps track membership of the closed set and the open queue; the queue
            // itself is used only for ordering.
            Dictionary<TilePosition, bool> closedIndexing = new Dictionary<TilePosition, bool>();
            Dictionary<TilePosition, bool> openIndexing = new Dictionary<TilePosition, bool>();

            // from holds each node's predecessor on its cheapest known route; totalCosts is the
            // cost from orig, closestCosts the heuristic to tmpDest, and totalEstimatedCosts their
            // sum, used as queue priority.
            Dictionary<TilePosition, TilePosition> from = new Dictionary<TilePosition, TilePosition>();
            Dictionary<TilePosition, int> totalCosts = new Dictionary<TilePosition, int>();
            Dictionary<TilePosition, int> totalEstimatedCosts = new Dictionary<TilePosition, int>();
            Dictionary<TilePosition, int> closestCosts = new Dictionary<TilePosition, int>();

            // Walkable tiles bordering the rectangle: the right and bottom sides go to bestDests,
            // the top and left sides to worstDests.
            Dictionary<string, List<TilePosition>> destPoints = GetPriorizedAdjacentPositions(destRect);

            Dictionary<TilePosition, TilePosition> reversePriority = new Dictionary<TilePosition, TilePosition>();

            TilePosition currentNode = _positionFactory.Create(0, 0);
            TilePosition closest = _positionFactory.Create(0, 0);
            TilePosition tmpDest = _positionFactory.Create(0, 0);

            List<TilePosition> path = null;
            List<TilePosition> neighbors = null;

            bool found, betterCost = false;

            uint aCost;

            bool isWalkableDesPos = false;


            //1. If there's a desired dest, dest->pos = desiredPos
            if (desiredPos != null) {
                tmpDest = desiredPos.Clone();
                isWalkableDesPos = IsWalkable(tmpDest);
            }

            //2. else, if the desired pos is missing or unwalkable, dest->pos = dest.lt
            if (!isWalkableDesPos) {
                tmpDest = _positionFactory.Create(destRect.x, destRect.y);
                isWalkableDesPos = IsWalkable(tmpDest);
            }

            //3. else, if dest.lt is unwalkable, dest->pos = nextTo(dest.rb)
            if (!isWalkableDesPos) {
                // For the 1x1 rectangle that FindPath builds at (4,7), this is (5,8), the diagonal
                // tile down and right of it.
                tmpDest = _positionFactory.Create(destRect.x + destRect.width, destRect.y + destRect.height);
                isWalkableDesPos = IsWalkable(tmpDest);
            }





          	// Get first node from a collection of stored nodes

            totalCosts[orig] = 0;
            // If all candidates are unwalkable, tmpDest keeps the last one tried and still steers
            // the heuristic, while arrival is judged against bestDests instead.
            closestCosts[orig] = _heuristic.GetEstimatedCost(orig, tmpDest);
            totalEstimatedCosts[orig] = closestCosts[orig];
            open.Add(orig, totalEstimatedCosts[orig]);
            openIndexing[orig] = true;

            found = false;  
            closest = orig; 

            while (open.count > 0 && !found) {

                reversePriority[currentNode] = currentNode; 
                // Shift takes the next node by the queue's priority, which is totalEstimatedCosts
                // for every node added so far.
                currentNode = (TilePosition)open.Shift();

                // With a walkable target, only an exact coordinate match ends the search;
                // bestDests are not consulted in that case.
                if (isWalkableDesPos) {
                    if (currentNode.x == tmpDest.x && currentNode.y == tmpDest.y) {
                        path = GetPath(from, currentNode, orig);
                        found = true;
                        break;
                    }
                } else if (PosArrives(currentNode, destPoints["bestDests"])) {
                    path = GetPath(from, currentNode, orig);
                    found = true;
                    break;
                }

                // The first arrival at a worstDests tile records a route and the search goes on,
                // so a later target or bestDests arrival can still replace it; with
                // considerWorstDestAsBest it ends the search at once.
                if (path == null || considerWorstDestAsBest) {
                    if (PosArrives(currentNode, destPoints["worstDests"])) {
                        path = GetPath(from, currentNode, orig);
                        if (considerWorstDestAsBest) {
                            found = true;
                            break;
                        }
                    }
                }

                // Tracks the expanded node with the smallest heuristic estimate, which becomes the
                // end of the route when nothing is reached.
                if (closestCosts[currentNode] < closestCosts[closest]) {
                    closest = currentNode;
                }

                openIndexing.Remove(currentNode);
                closedIndexing[currentNode] = true;

                // Neighbors come from _adjacency, which may be the map itself after FindPath;
                // walkability is not checked here.
                neighbors = _adjacency.GetNeighbors(currentNode,_positionFactory);

                foreach (TilePosition neighbor in neighbors) {

                    if (closedIndexing.ContainsKey(neighbor)) {
                        continue;
                    }

                    // Cost to reach the neighbor through currentNode, e.g. 20 at currentNode plus
                    // 14 for a diagonal step gives 34.
                    aCost = (uint)(totalCosts[currentNode] + _costCalc.GetCost(currentNode, neighbor));

                    if (!openIndexing.ContainsKey(neighbor)) {
                        // A newly seen neighbor goes in with priority 0 and is reprioritized just
                        // below, since betterCost is true.
                        open.Add(neighbor, 0);
                        openIndexing[neighbor] = true;
                        betterCost = true;
                    } else if (aCost < totalCosts[neighbor]) {
                        //no need to add, shall we?
                        betterCost = true;
                    } else {
                        betterCost = false;
                    }

                    // Predecessor, costs and queue priority are rewritten together whenever the
                    // route through currentNode is cheaper, so they stay consistent.
                    if (betterCost) {
                        from[neighbor] = currentNode;
                        totalCosts[neighbor] = (int)aCost;
                        closestCosts[neighbor] = _heuristic.GetEstimatedCost(neighbor, tmpDest);
                        totalEstimatedCosts[neighbor] = totalCosts[neighbor] + closestCosts[neighbor];
                        open.Reprioritize(neighbor, totalEstimatedCosts[neighbor]);
                    }
                }
            }

            // Without any arrival, the route leads to the closest node instead; if only orig was
            // expanded, this is just [orig].
            if (path == null) {
                path = GetPath(from, closest, orig);
            }

            return path;
        }

        /// <summary>
        /// For a 2x1 rectangle at (3,3) the candidates are top (3,2),(4,2), bottom (3,4),(4,4),
        /// left (2,3) and right (5,3), each kept only if walkable; corner tiles are never included.
        /// bestDests lists right then bottom, worstDests top then left.
        /// </summary>
        private Dictionary<string, List<TilePosition>> GetPriorizedAdjacentPositions(Rectangle destRect) {
            Dictionary<string, List<TilePosition>> posities = new Dictionary<string, List<TilePosition>>();

            List<TilePosition> leftPos = new List<TilePosition>();
            List<TilePosition> lowerPos = new List<TilePosition>();
            List<TilePosition> rightPos = new List<TilePosition>();
            List<TilePosition> upperPos = new List<TilePosition>();

            int i = 0;
            TilePosition tmpPos;

            while (i < destRect.width) {
                // tmpPos is cloned and each kept tile cloned again, because tmpPos is then moved
                // to test the opposite side.
                tmpPos = _positionFactory.Create(destRect.x + i, destRect.y - 1).Clone();
                if (IsWalkable(tmpPos)) {
                    upperPos.Add(tmpPos.Clone());
                }
                tmpPos.y = destRect.y + destRect.height;
                if (IsWalkable(tmpPos)) {
                    lowerPos.Add(tmpPos.Clone());
                }
                i++;
            }

            i = 0;

            while (i < destRect.height) {
                tmpPos = _positionFactory.Create(destRect.x - 1, destRect.y + i).Clone();
                if (IsWalkable(tmpPos)) {
                    leftPos.Add(tmpPos.Clone());
                }
                tmpPos.x = destRect.x + destRect.width;
                if (IsWalkable(tmpPos)) {
                    rightPos.Add(tmpPos.Clone());
                }
                i++;
            }
            rightPos.AddRange(lowerPos);
            upperPos.AddRange(leftPos);

          
            posities["bestDests"] = rightPos;
            posities["worstDests"] = upperPos;
            
            return posities;

        }

        /// <summary>
        /// Reads _map, so it throws while no map has been set.
        /// </summary>
        public bool IsWalkable(TilePosition tilePosition) {
            return _map.IsWalkable(tilePosition.x, tilePosition.y);
        }


        /**
         * Builds the route by walking back from "closest" through "fromDict"
         * until a position without a predecessor is reached. Each position gets
         * the orientation of the step that leads into it.
         * @param fromDict
         * @param closest
         * @return 
         */
        public List<TilePosition> GetPath(Dictionary<TilePosition, TilePosition> fromDict, TilePosition closest, TilePosition orig) {
            // orig has no entry in fromDict, because it is closed before any neighbor is recorded,
            // so the walk ends there and the route starts at orig; its orientation comes from
            // GetOrientation(orig, orig), which keeps its current value.
            List<TilePosition> path = new List<TilePosition>();

            while (closest != null) {
                if (fromDict.ContainsKey(closest)) {
                    closest.orientation = GetOrientation(fromDict[closest], closest);
                } else {
                    closest.orientation = GetOrientation(orig, closest);
                }
                // Each node is put at the front, so the list runs from orig to the end tile.
                path.Insert(0, closest.Clone());

                closest = fromDict.ContainsKey(closest) ? fromDict[closest] : null;
            }

            return path;
        }

        /// <summary>
        /// y grows downward here: a step from (2,2) to (3,1) has dx 1 and dy -1 and gives
        /// NorthEast; no movement keeps dest's orientation.
        /// </summary>
        public Orientation GetOrientation(TilePosition orig, TilePosition dest) {
            Orientation ret = dest.orientation;
            int dx = dest.x - orig.x;
            int dy = dest.y - orig.y;

            if (dx == 0 && dy > 0) {
                ret = Orientation.South;
            } else if (dx == 0 && dy < 0) {
                ret = Orientation.North;
            } else if (dx > 0 && dy == 0) {
                ret = Orientation.East;
            } else if (dx < 0 && dy == 0) {
                ret = Orientation.West;
            } else if (dx > 0 && dy > 0) {
                ret = Orientation.SouthEast;
            } else if (dx < 0 && dy > 0) {
                ret = Orientation.SouthWest;
            } else if (dx > 0 && dy < 0) {
                ret = Orientation.NorthEast;
            } else if (dx < 0 && dy < 0) {
                ret = Orientation.NorthWest;
            }

            return ret;
        }

        /**
         * @param pos
         * @param targetPoints
         * @return true if pos has the same coordinates as one of the targetPoints.
         */
        public bool PosArrives(TilePosition pos, List<TilePosition> targetPoints) {
            // Only coordinates are compared; orientation is ignored.
            foreach (TilePosition nextToPos in targetPoints) {
                if (pos.x == nextToPos.x && pos.y == nextToPos.y) {
                    return true;
                }
            }
            return false;
        }

    }
}
