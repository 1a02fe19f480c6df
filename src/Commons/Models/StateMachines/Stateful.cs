using System;
using Commons.Models.Items;
using Commons.Models.StateMachines.Definitions;

namespace Commons.Models.StateMachines {
	/// <summary>
	/// The state of one item: the state it was last seen in, since when, and its counters. A state
	/// with TransformTo turns the item into that code, or removes it when the code is 0.
	/// </summary>
	public class Stateful : IStateful {
		public Stateful(IStatefulDefinition definition) {
			Definition = definition;
			LasKnownState = definition.GetInitialState();
			Since = DateTime.UtcNow;
			Counters = new StateCounters();
		}

		public string Name {
			get { return "stateful"; }
		}

		public Item Item { get; protected set; }
		public IStatefulDefinition Definition { get; protected set; }
		public IStatefulStateDefinition LasKnownState { get; protected set; }
		public DateTime Since { get; set; }
		public StateCounters Counters { get; protected set; }
		public string TimerId { get; set; }

		public int? TransformTo {
			get { return LasKnownState.TransformTo; }
		}

		public bool HasToTransformItem() {
			return TransformTo.HasValue && TransformTo.Value != 0;
		}

		public bool HasToRemoveItem() {
			return TransformTo.HasValue && TransformTo.Value == 0;
		}

		public void PerformAction(IStateActionDefinition action) {
			Counters.Add(action.Counters);
		}

		/// <summary>
		/// False, changing nothing, when the transition does not leave the current state.
		/// </summary>
		public bool ApplyTransition(ITransitionDefinition transition) {
			if (transition.FromState != LasKnownState) {
				return false;
			}
			LasKnownState = transition.ToState;
			Since = DateTime.UtcNow;
			Counters.Keep(LasKnownState.Keeps);
			return true;
		}

		public void SetCapable(Item capable) {
			Item = capable;
		}
	}
}
