/*
 * State action definition: type, counters, lock, cost, reward, an optional settable sound id, and
 * an internal flag.
 */
using Commons.Models.Locks;
using Commons.Models.TradeValues;

namespace Commons.Models.StateMachines.Definitions {
	public interface IStateActionDefinition {
		string Type { get; }
		StateCounters Counters { get; }
		Lock Lock { get; }
		ITradeValue Cost { get; }
		ITradeValue Reward { get; }
		int? SoundId { get; set; }
		bool IsInternal { get; }
	}
}
