using System;

namespace Commons.Models.StateMachines.Transitions.Conditions {
	/// <summary>
	/// Holds once the state was entered at least Seconds ago (the time of a transition in the item
	/// settings); the time it consumes is those seconds.
	/// </summary>
	public class TimeTransitionCondition : ITransitionCondition, ITimeReference {
		public TimeTransitionCondition(int seconds) {
			Seconds = seconds;
		}

		public int Seconds { get; protected set; }

		public ITimeReference TimeConsumed {
			get { return this; }
		}

		/// <summary>
		/// The time Seconds after the given one.
		/// </summary>
		public DateTime Apply(DateTime time) {
			return time.AddSeconds(Seconds);
		}

		public bool IsMet(IStateful stateful) {
			return Apply(stateful.Since) <= DateTime.UtcNow;
		}
	}
}
