using System.Collections.Generic;
using Commons.Models.TradeValues;

namespace Commons.Models.Locks
{
	/// <summary>
	/// Gate on an item, action or switch: open when every unlock condition passes, or when the
	/// lock was unlocked early, for example bought at one of its BuyPrices (by buy method name). Id
	/// is -1 for a lock that has no id in the settings.
	/// </summary>
	public class Lock
	{
		public Lock(int id)
		{
			Id = id;
			UnlockConditions = new List<IUnlockCondition>();
			BuyPrices = new Dictionary<string, ITradeValue>();
		}

		public int Id { get; private set; }

		public List<IUnlockCondition> UnlockConditions { get; private set; }

		public Dictionary<string, ITradeValue> BuyPrices { get; private set; }
	}
}
