/*
 * Capability giving an Item a state machine: it exposes the last known state, a settable time
 * since entering it, counters, a timer id and its definition, performs actions, applies
 * transitions with a success flag, and reports whether the item must be transformed, into the
 * nullable TransformTo, or removed.
 */
using System;
using Commons.Models.Capabilities;
using Commons.Models.Items;
using Commons.Models.StateMachines.Definitions;

namespace Commons.Models.StateMachines {

	public interface IStateful : ICapability, IDynamicCapability, ICapableAware<Item> {

		IStatefulStateDefinition LasKnownState { get; }
		DateTime Since { get; set; }
		StateCounters Counters { get; }
		int? TransformTo { get; }
		bool HasToTransformItem();
		bool HasToRemoveItem();
		void PerformAction(IStateActionDefinition action);
		bool ApplyTransition(ITransitionDefinition transition);
		string TimerId { get; set; }
		IStatefulDefinition Definition { get; }

	}
}
