/*
 * Stat definition that exposes the IStatUnit it uses.
 */
using Commons.Models.Stats;

namespace Commons.Models.Definitions {
	public interface IStatDefinition {
		IStatUnit Unit { get; }
	}
}
