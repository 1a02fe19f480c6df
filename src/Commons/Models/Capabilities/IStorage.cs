/*
 * Storage capability, given an ItemDefinition through ICapableAware, that exposes a name, a
 * capacity-limit code and a Lock.
 */
using Commons.Models.Definitions;
using Commons.Models.Locks;

namespace Commons.Models.Capabilities {
	public interface IStorage : ICapability, ICapableAware<ItemDefinition> {
		string StorageName { get; }
		int CapacityLimitCode { get; }
		Lock Lock { get; }
		ItemDefinition ItemDefinition { get; }
	}
}
