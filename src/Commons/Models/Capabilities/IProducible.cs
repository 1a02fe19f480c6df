/*
 * Capability of an Item reporting its production stage: waiting, producing or ready.
 */
using Commons.Models.Items;

namespace Commons.Models.Capabilities {

	public interface IProducible : ICapability, IDynamicCapability, ICapableAware<Item> {
		bool IsWaiting();
		bool IsProducing();
		bool IsReady();
	}
}
