/*
 * Can-do result that also carries an asynchronous missing-requirements result.
 */
using Commons.Utils;

namespace Commons.Game.Facades.Results {
	public interface ITryDoItResult : ICanDoItResult {
		AsyncResult<MissingRequirementsResult> MissingRequirements { get; }
	}
}
