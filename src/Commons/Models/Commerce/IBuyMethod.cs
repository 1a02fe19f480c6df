/*
 * Internal buy option with a name, a lock, a cost and a reward.
 */
using Commons.Models.Locks;
using Commons.Models.TradeValues;

namespace Commons.Models.Commerce {
	interface IBuyMethod {
		string Name { get; }
		Lock Lock { get; }
		ITradeValue Reward { get; }
		ITradeValue Cost { get; }
	}
}
