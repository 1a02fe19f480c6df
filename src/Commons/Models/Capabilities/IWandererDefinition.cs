/*
 * Wandering parameters: range, an array of speeds, wait time and probability.
 */
namespace Commons.Models.Capabilities {
	public interface IWandererDefinition : ICapability {
		int Range { get; }
		float[] Speeds { get; }
		float WaitTime { get; }
		float Probability { get; }
	}
}
