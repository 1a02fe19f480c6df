/*
 * Reads the UserStats value and replaces it as a whole.
 */
using Commons.Models.Stats;

namespace Calnorex.Commons.Services.Stats {
    public interface IUserStatsService {
        UserStats GetStats();
        void UpdateStats(UserStats stats);
    }
}
