/*
 * Holds a neighbour's id, XP, name, picture URL and goals. The constructor never sets grid, so
 * grid stays null until a caller assigns it.
 */
using Commons.Models.Goals;
using Commons.Models.Grids;

namespace Commons.Game.Facades {
    public class NeighbourData {
        public IGrid grid;
        public UserGoals goals;

        public long id;
        public long xp;
        public string name;
        public string pictureUrl;

        public NeighbourData(long id, long xp, string name, string pictureUrl, UserGoals goals) {
            this.id = id;
            this.name = name;
            this.xp = xp;
            this.pictureUrl = pictureUrl;
            this.goals = goals;
        }
    }
}
