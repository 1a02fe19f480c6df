using Commons.Models.Locks;
using Commons.Models.TradeValues;

namespace Commons.Models.StateMachines.Definitions {
	/// <summary>
	/// An action of a state with the counters it adds and the lock it needs.
	/// </summary>
	public class StateActionDefinition : IStateActionDefinition {
		public StateActionDefinition(string type, Lock lockObject, bool isInternal) {
			Type = type;
			Lock = lockObject;
			IsInternal = isInternal;
			Counters = new StateCounters();
		}

		public string Type { get; protected set; }
		public StateCounters Counters { get; protected set; }
		public Lock Lock { get; protected set; }
		public ITradeValue Cost { get; set; }
		public ITradeValue Reward { get; set; }
		public int? SoundId { get; set; }
		public bool IsInternal { get; protected set; }
	}
}
