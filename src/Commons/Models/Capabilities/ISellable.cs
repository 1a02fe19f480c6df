/*
 * Capability that holds both a reward and a cost for selling.
 */
using Commons.Models.TradeValues;

namespace Commons.Models.Capabilities {
	public interface ISellable : ICapability {
		ITradeValue Reward { get; }
		ITradeValue Cost { get; }
	}
}
