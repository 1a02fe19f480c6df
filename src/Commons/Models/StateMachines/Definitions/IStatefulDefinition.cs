/*
 * State-machine capability that returns the initial state or looks up states by id or by name.
 */
using Commons.Models.Capabilities;

namespace Commons.Models.StateMachines.Definitions {
	public interface IStatefulDefinition : ICapability {
		IStatefulStateDefinition GetInitialState();
		IStatefulStateDefinition GetState(int stateId);
		IStatefulStateDefinition GetState(string stateName);
	}
}
