/*
 * Base contract for capabilities: each one exposes a Name.
 */
namespace Commons.Models.Capabilities {
	public interface ICapability {
		string Name { get; }
	}
}
