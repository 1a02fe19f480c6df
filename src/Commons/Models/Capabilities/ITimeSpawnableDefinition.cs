/*
 * Capability that exposes a TimeMachineDefinition.
 */
using Commons.Models.Definitions;

namespace Commons.Models.Capabilities {
	public interface ITimeSpawnableDefinition : ICapability {
		TimeMachineDefinition TimeMachine { get; }
	}
}
