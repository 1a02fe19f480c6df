/*
 * One state of a state machine: id, name, a nullable TransformTo id and a list of Keeps strings,
 * with its transitions and named actions.
 */
using System.Collections.Generic;

namespace Commons.Models.StateMachines.Definitions {
	public interface IStatefulStateDefinition {
		int Id { get; }
		string Name { get; }
		int? TransformTo { get; }
		List<string> Keeps { get; }
		IEnumerable<ITransitionDefinition> GetTransitions();
		Dictionary<string, IStateActionDefinition> GetActions();
		IStateActionDefinition GetAction(string name);
		bool HasAction(string name);
		ITransitionDefinition GetTransition( string name );
	}
}
