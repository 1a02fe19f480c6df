/*
 * View capability naming an atlas, an icon and a prefab; it also creates dynamic capabilities.
 */
using Commons.Models.Grids;

namespace Commons.Models.Capabilities {
	public interface IViewDefinition : ICapability, IDynamicCapabilityFactory {
		string AtlasName { get; }
		string IconName { get; }
		string PrefabName { get; }
	}
}
