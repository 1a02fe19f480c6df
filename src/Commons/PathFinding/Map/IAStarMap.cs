/*
 * A* map query: whether the cell at x, y can be walked on.
 */
namespace Commons.PathFinding.Map
{
    public interface IAStarMap
    {
        bool IsWalkable(int x, int y);
    }
}
