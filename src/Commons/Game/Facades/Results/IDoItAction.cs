/*
 * Action that exposes the ItemDefinition it applies to.
 */
using Commons.Models.Definitions;

namespace Commons.Game.Facades.Results {
	public interface IDoItAction {
		ItemDefinition ItemDefinition { get; }
	}
}
