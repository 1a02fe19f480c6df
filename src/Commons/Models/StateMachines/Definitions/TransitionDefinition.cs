using Commons.Models.Locks;
using Commons.Models.StateMachines.Transitions.Conditions;
using Commons.Models.TradeValues;

namespace Commons.Models.StateMachines.Definitions {
	/// <summary>
	/// A move from one state to another. One named after an action follows that action.
	/// </summary>
	public class TransitionDefinition : ITransitionDefinition {
		public TransitionDefinition(string name, IStatefulStateDefinition fromState, IStatefulStateDefinition toState, Lock lockObject) {
			Name = name;
			FromState = fromState;
			ToState = toState;
			Lock = lockObject;
			Condition = new CompositeAndTransitionCondition();
		}

		public string Name { get; protected set; }
		public IStatefulStateDefinition FromState { get; protected set; }
		public IStatefulStateDefinition ToState { get; protected set; }
		public CompositeAndTransitionCondition Condition { get; protected set; }
		public Lock Lock { get; protected set; }
		public ITradeValue Cost { get; set; }
		public ITradeValue Reward { get; set; }

		/// <summary>
		/// Only from its own state, and when its condition holds; the lock is the state service's.
		/// </summary>
		public bool IsMet(IStateful stateful) {
			return stateful.LasKnownState == FromState && Condition.IsMet(stateful);
		}
	}
}
