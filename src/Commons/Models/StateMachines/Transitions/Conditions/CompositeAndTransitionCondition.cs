using System.Collections.Generic;

namespace Commons.Models.StateMachines.Transitions.Conditions {
	/// <summary>
	/// Holds when every part holds, so an empty one always holds. It consumes no time itself
	/// (TimeConsumed is null).
	/// </summary>
	public class CompositeAndTransitionCondition : ITransitionCondition {
		public CompositeAndTransitionCondition() {
			Conditions = new List<ITransitionCondition>();
		}

		public List<ITransitionCondition> Conditions { get; protected set; }

		public ITimeReference TimeConsumed {
			get { return null; }
		}

		public bool IsMet(IStateful stateful) {
			return Conditions.TrueForAll(c => c.IsMet(stateful));
		}
	}
}
