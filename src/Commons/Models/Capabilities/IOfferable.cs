/*
 * Capability with a level, progress and an ITradeValue reward.
 */
using Commons.Models.TradeValues;

namespace Commons.Models.Capabilities {
	public interface IOfferable : ICapability {
		int Level { get; }
		int Progress { get; }
		ITradeValue Reward { get; }
	}
}
