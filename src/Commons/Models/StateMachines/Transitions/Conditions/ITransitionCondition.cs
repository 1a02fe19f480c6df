/*
 * Condition tested against a stateful, with an ITimeReference for time consumed.
 */
namespace Commons.Models.StateMachines.Transitions.Conditions {
	public interface ITransitionCondition {
		ITimeReference TimeConsumed { get; }
		bool IsMet(IStateful stateful);
	}
}
