/*
 * Executes an ActionDefinition as a coroutine enumerator; the optional named values default to
 * null.
 */
using System.Collections;
using System.Collections.Generic;
using Commons.Models.Actions.Definitions;

namespace Commons.Models.Actions {
	public interface IActionRunner {
		IEnumerator Execute(ActionDefinition action, Dictionary<string, object> values = null);
	}
}
