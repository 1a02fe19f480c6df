/*
 * Capability that exposes an ITradeValue reward.
 */
using Commons.Models.TradeValues;

namespace Commons.Models.Capabilities {
	public interface IConsumable : ICapability {
		ITradeValue Reward { get; }
	}
}
