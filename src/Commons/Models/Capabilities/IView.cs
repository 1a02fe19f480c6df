/*
 * Capability of an Item that links it to a settable ItemController.
 */
using Commons.Models.Items;

namespace Commons.Models.Capabilities {

	public interface IView : ICapability, IDynamicCapability, ICapableAware<Item> {
		ItemController ItemController { get; set; }
	}
}
