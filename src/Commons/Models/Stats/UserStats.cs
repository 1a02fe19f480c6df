/*
 * A stats group for a user, adding nothing to StatsGroup.
 */
namespace Commons.Models.Stats
{
    public class UserStats : StatsGroup
    {
        public UserStats()
        {
        }
    }
}
