/*
 * Capability that names its storage and carries a GameFeature flag.
 */
namespace Commons.Models.Capabilities {
	public interface IStockable : ICapability {
		string Storage { get; }
		bool GameFeature { get; }
	}
}
