/*
 * Creates an object, given a map of named references.
 */
using System.Collections.Generic;

namespace Commons.Injector {
	public interface IDefinition {
		object Instantiate(Dictionary<string, object> references);
	}
}
