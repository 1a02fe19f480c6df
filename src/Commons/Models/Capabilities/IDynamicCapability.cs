namespace Commons.Models.Capabilities {
	/// <summary>
	/// Capability made for each item by its definition's IDynamicCapabilityFactory.
	/// </summary>
	public interface IDynamicCapability : ICapability {
	}
}
