/*
 * Wraps one gaming network. It reports whether the network is enabled and logged in, logs in with
 * a silent flag and retrieves stats. It also updates achievement progress as a double and
 * leaderboard scores as a long, both by id. It opens the network's achievement and leaderboard
 * views and logs out where SupportsLogout allows.
 */
using Calnorex.Commons.Models.Gaming;
using Calnorex.Commons.Utils.Threading;
using Commons.Utils;

namespace Calnorex.Commons.Services.Gaming.Adapters {
    public interface IGamingAdapter {
        GamingNetwork Network { get; }

        bool IsEnabled();
        bool IsLoggedIn();

        AsyncResult<bool> Login(bool silent);

        bool HasStats();
        AsyncResult<GamingStats> GetStats();
        AsyncResult<bool> UpdateAchievement(string id, double progress);
        AsyncResult<bool> UpdateLeaderboard(string id, long score);

        void ShowAchievements();
        void ShowLeaderboards();
        void ShowLeaderboard(string id);

        bool SupportsLogout();
        void Logout();
    }
    
}
