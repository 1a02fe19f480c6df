/*
 * Asynchronously handles a failed can-do check for an action, yielding a
 * MissingRequirementsResult.
 */
using Commons.Game.Facades.Results;
using Commons.Utils;

namespace Commons.Game.Facades.Commands {
	public interface IMissingRequirementsHandler {
		AsyncResult<MissingRequirementsResult> Notify(IDoItAction action, ICanDoItResult result);
	}
}
