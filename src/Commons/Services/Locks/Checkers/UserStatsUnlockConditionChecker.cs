/*
 * Tests each required stat of the condition with the condition's single operator and fails on the
 * first one that does not hold; a condition with no values passes.
 */
using System.Collections.Generic;
using Commons.Models.Locks;
using Commons.Models.OperationsContext;
using Commons.Models.Stats;
using Commons.Services.Stats;

namespace Commons.Services.Locks.Checkers
{
	/// <summary>
	/// Compares the current user's stats with the condition's values.
	/// </summary>
	public class UserStatsUnlockConditionChecker : IUnlockConditionChecker
	{
		public IUserStatsService UserStatsService { protected get; set; }

		public bool CheckCondition(IUnlockCondition condition, IOperationContext context)
		{
			UserStatsUnlockCondition statsCondition = (UserStatsUnlockCondition) condition;
			UserStats stats = UserStatsService.GetStats();
			foreach (KeyValuePair<string, int> required in statsCondition.Values)
			{
				// The XpLevel key compares the level number reached in the Xp stat, not its raw
				// points; any other key names a stat whose Value is compared.
				int value = required.Key == UserStatsUnlockCondition.XpLevel
					? stats.GetStat<LeveledStat>(StatUnit.Xp).GetLevel().Num
					: stats.GetStat<IStat>(StatUnit.GetByName(required.Key)).Value;
				// The current value is the left operand and the required value the right one.
				if (!statsCondition.Operator.Operate(value, required.Value))
				{
					return false;
				}
			}
			return true;
		}
	}
}
