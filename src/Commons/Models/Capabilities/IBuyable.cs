/*
 * Capability that returns a BuyMethod looked up by name.
 */
using Commons.Models.Commerce;

namespace Commons.Models.Capabilities {
	public interface IBuyable : ICapability {
		BuyMethod GetBuyMethod(string name);
	}
}
