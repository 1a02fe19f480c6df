/*
 * Describes one rewarded video by tag, linked item and reward type, with checks for enabled,
 * active and sync states.
 */
using Commons.Models.Items;

namespace Commons.Services.IncentivizedVideos
{
	public interface IIncentivizedVideo
	{
		string Tag
		{
			get;
		}

		Item ItemControl
		{
			get;
		}

		IVRewardType RewardType
		{
			get;
		}

		bool IsEnabled();

		bool IsActive();

		bool IsPendingSync();

		bool IsWaitingNextSync();
	}
}
