using System;
using System.Collections.Generic;
using Commons.Daos.Stats;
using Commons.Events;
using Commons.Models.Definitions;
using Commons.Models.Stats;
using Commons.Preferences;
using UnityEngine;

namespace Commons.Services.Stats
{
    /// <summary>
    /// The signed-in user's stats. They are loaded through UserStatsDao for GamePrefs.UserId the
    /// first time they are asked for after sign-in or a user switch; a user with nothing stored
    /// starts from the initial values of Definition. There are no stats before sign-in (user id
    /// 0): GetStats gives null. Each frame the time-based stats (energy) refill, and a refill is
    /// committed and saved at once.
    /// </summary>
    public class UserStatsService : MonoBehaviour, IUserStatsService
    {
        public IUserStatsDao UserStatsDao { protected get; set; }
        public UserStatsDefinition Definition { protected get; set; }

        /// <summary>
        /// Raised by UpdateStats once for each XP level gained.
        /// </summary>
        public event LevelUpHandler LevelUp;

        private UserStats stats;
        private long userId;

        public UserStats GetStats()
        {
            long current = GamePrefs.UserId;
            if (current != userId || stats == null)
            {
                userId = current;
                stats = current == 0 ? null : UserStatsDao.Get();
                if (stats == null && current != 0)
                {
                    stats = Definition.CreateStats(new Dictionary<string, int>(), new Dictionary<string, DateTime>());
                    UserStatsDao.Insert(stats);
                }
            }
            return stats;
        }

        /// <summary>
        /// Commits the pending changes of the given stats, keeps and saves them, then raises LevelUp
        /// for every XP level passed since they were built or last updated.
        /// </summary>
        public void UpdateStats(UserStats stats)
        {
            this.stats = stats;
            userId = GamePrefs.UserId;
            stats.Apply();
            UserStatsDao.Update(stats);
            foreach (LevelDefinition level in stats.GetStat<LeveledStat>(StatUnit.Xp).GetUpdatedLevels(true))
            {
                var levelUp = LevelUp;
                if (levelUp != null)
                {
                    levelUp(this, new LevelUpEventArgs(level));
                }
            }
        }

        /// <summary>
        /// Loads the new user's stats at sign-in or a user switch.
        /// </summary>
        public void OnUserChanged(object sender, UserChangedEventArgs e)
        {
            GetStats();
        }

        void Update()
        {
            // The stats of a user who is no longer current are left alone until GetStats loads
            // the new user's.
            if (stats == null || userId != GamePrefs.UserId)
            {
                return;
            }
            foreach (IStat stat in stats.GetStats())
            {
                TimeBasedStat timeBased = stat as TimeBasedStat;
                if (timeBased != null)
                {
                    int before = timeBased.Value;
                    timeBased.Update();
                    if (timeBased.Value != before)
                    {
                        timeBased.Apply();
                        UserStatsDao.Update(stats);
                    }
                }
            }
        }
    }
}
