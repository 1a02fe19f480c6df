/*
 * Extends IDoItAction so it exposes a single item definition and a single ICapable.
 */
using Commons.Models.Capabilities;
using Commons.Models.Definitions;

namespace Commons.Game.Facades.Results
{
	public interface ISingleDoItAction : IDoItAction
	{
		ItemDefinition ItemDefinition
		{
			get;
		}

		ICapable Capable
		{
			get;
		}
	}
}
