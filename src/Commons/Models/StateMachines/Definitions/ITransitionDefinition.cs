/*
 * Transition between two state definitions, with a composite AND condition, a lock, a cost and a
 * reward; IsMet tests the transition for a given stateful.
 */
using Commons.Models.Locks;
using Commons.Models.StateMachines.Transitions.Conditions;
using Commons.Models.TradeValues;

namespace Commons.Models.StateMachines.Definitions {
	public interface ITransitionDefinition {
		string Name { get; }
		IStatefulStateDefinition FromState { get; }
		IStatefulStateDefinition ToState { get; }
		CompositeAndTransitionCondition Condition { get; }

		Lock Lock { get; }
		ITradeValue Cost { get; }
		ITradeValue Reward { get; }

		bool IsMet(IStateful stateful);
	}
}
