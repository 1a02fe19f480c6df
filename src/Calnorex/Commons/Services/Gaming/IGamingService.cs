/*
 * Service over the active gaming network that mirrors the adapter's calls. Unlike the adapter, it
 * keeps a cached copy of the stats. Its achievement and leaderboard updates take no ids or values,
 * and it shows a leaderboard by name instead of by id.
 */
using Calnorex.Commons.Models.Gaming;
using Calnorex.Commons.Utils.Threading;
using Commons.Utils;

namespace Calnorex.Commons.Services.Gaming {
    public interface IGamingService {
        GamingNetwork ActiveNetwork { get; }

        bool IsEnabled();
        bool IsLoggedIn();

        AsyncResult<bool> Login(bool silent);

        bool HasStats();
        AsyncResult<GamingStats> GetStats();
        GamingStats GetCachedStats();
        
        AsyncResult<bool> UpdateAchievements();
        AsyncResult<bool> UpdateLeaderboards();

        void ShowAchievements();
        void ShowLeaderboards();
        void ShowLeaderboard(string name);

        bool SupportsLogout();
        void Logout();
    }
}
