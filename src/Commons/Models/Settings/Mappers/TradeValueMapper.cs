using System;
using Commons.Models.Settings.Dtos.TradeValues;
using Commons.Models.Stats;
using Commons.Models.TradeValues;

namespace Commons.Models.Settings.Mappers
{
	/// <summary>
	/// Maps cost and reward elements to user stat trade values: amount units of the named stat. A
	/// reward's lock goes through the lock mapper; an unknown stat is refused when read.
	/// </summary>
	public class TradeValueMapper : IMapper<CostDto, ITradeValue>, IMapper<RewardDto, ITradeValue>
	{
		private readonly LockMapper lockMapper;

		public TradeValueMapper(LockMapper lockMapper)
		{
			this.lockMapper = lockMapper;
		}

		/// <summary>
		/// Null for no cost element.
		/// </summary>
		public ITradeValue Map(CostDto config)
		{
			return config == null ? null : Create(config.Stat, config.Amount);
		}

		/// <summary>
		/// Null for no reward element.
		/// </summary>
		public ITradeValue Map(RewardDto config)
		{
			if (config == null)
			{
				return null;
			}
			UserStatTradeValue reward = Create(config.Stat, config.Amount);
			reward.Lock = lockMapper.Map(config.Lock);
			return reward;
		}

		private static UserStatTradeValue Create(string stat, int amount)
		{
			StatUnit unit = StatUnit.GetByName(stat);
			if (unit == null)
			{
				throw new FormatException("Unknown stat " + stat);
			}
			return new UserStatTradeValue(unit, amount);
		}
	}
}
