/*
 * Reads the user's stats as UserStats and writes updated stats back.
 */
using Commons.Models.Stats;

namespace Commons.Services.Stats
{
    public interface IUserStatsService
    {
        UserStats GetStats();

        void UpdateStats(UserStats stats);
    }
}
