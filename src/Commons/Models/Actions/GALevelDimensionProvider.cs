/*
 * Reports the user's level, taken from the XP stat of the stats service, as a string. It raises
 * Changed on each level-up. The subscription exists only between Init and Dispose, and missing
 * stats give the shared "unknown" value.
 */
using System;

using Commons.Services.Stats;

using Commons.Models.Stats;

namespace Commons.Models.Actions
{
	public class GALevelDimensionProvider : IDisposable, IGADimensionProvider
	{
		public UserStatsService UserStatsService;

		public event GADimensionChangeDelegate Changed;

		public void Init()
		{
			UserStatsService.LevelUp += OnLevelUp;
		}
	
		public string Provide()
		{
			UserStats userStats = UserStatsService.GetStats();
			if(userStats == null)
			{
				return GADimensionsProvider.UNKNOWN;
			}

			// The XP stat is read as a LeveledStat, and its level number becomes the value, so
			// level 7 gives "7".
			return userStats.GetStat<LeveledStat>(StatUnit.Xp).GetLevel().Num.ToString();
		}

		private void OnLevelUp(object sender, Commons.Events.LevelUpEventArgs args)
		{
			if(Changed != null)
			{
				Changed(this, EventArgs.Empty);
			}
		}

		public void Dispose ()
		{
			UserStatsService.LevelUp -= OnLevelUp;
		}
	
	}
}
