using System.Collections.Generic;
using Commons.Models.Capabilities;
using Commons.Models.Definitions;
using Commons.Models.Grids;

namespace Commons.Models.StateMachines.Definitions {
	/// <summary>
	/// The state machine of an item definition; the first state added is the initial one. Each
	/// item gets a Stateful in the initial state.
	/// </summary>
	public class StatefulDefinition : IStatefulDefinition, IDynamicCapabilityFactory {
		private List<IStatefulStateDefinition> states = new List<IStatefulStateDefinition>();

		public string Name {
			get { return "stateful"; }
		}

		public void AddState(IStatefulStateDefinition state) {
			states.Add(state);
		}

		public IStatefulStateDefinition GetInitialState() {
			return states.Count > 0 ? states[0] : null;
		}

		public IStatefulStateDefinition GetState(int stateId) {
			return states.Find(s => s.Id == stateId);
		}

		public IStatefulStateDefinition GetState(string stateName) {
			return states.Find(s => s.Name == stateName);
		}

		public IDynamicCapability CreateCapability(int id, IItemDefinition definition, TilePosition position, Dictionary<string, object> info, params object[] extraInfo) {
			return new Stateful(this);
		}
	}
}
