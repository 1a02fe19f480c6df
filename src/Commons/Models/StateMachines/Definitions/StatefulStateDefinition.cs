/*
 * Holds one state's identity, its actions keyed by name and its outgoing transitions in the order
 * they were added. The getters hand out the internal collections themselves, not copies, so
 * changes made through them alter the definition. Actions are unique by name, while transitions
 * may repeat a name.
 */
using System.Collections.Generic;

namespace Commons.Models.StateMachines.Definitions {
	/// <summary>
	/// One state with its actions by name and the transitions leaving it.
	/// </summary>
	public class StatefulStateDefinition : IStatefulStateDefinition {
		private Dictionary<string, IStateActionDefinition> actions = new Dictionary<string, IStateActionDefinition>();
		private List<ITransitionDefinition> transitions = new List<ITransitionDefinition>();

		public StatefulStateDefinition(int id, string name) {
			Id = id;
			Name = name;
			// Keeps starts empty rather than null.
			Keeps = new List<string>();
		}

		public int Id { get; protected set; }
		public string Name { get; protected set; }
		public int? TransformTo { get; set; }
		public List<string> Keeps { get; protected set; }

		public void AddAction(string name, IStateActionDefinition action) {
			// A second action under the same name replaces the first.
			actions[name] = action;
		}

		public void AddTransition(ITransitionDefinition transition) {
			transitions.Add(transition);
		}

		public IEnumerable<ITransitionDefinition> GetTransitions() {
			return transitions;
		}

		public Dictionary<string, IStateActionDefinition> GetActions() {
			return actions;
		}

		/// <summary>
		/// Null when the state has no such action.
		/// </summary>
		public IStateActionDefinition GetAction(string name) {
			IStateActionDefinition action;
			actions.TryGetValue(name, out action);
			return action;
		}

		public bool HasAction(string name) {
			return actions.ContainsKey(name);
		}

		public ITransitionDefinition GetTransition(string name) {
			// The first transition added with this name, or null when none has it.
			return transitions.Find(t => t.Name == name);
		}
	}
}
