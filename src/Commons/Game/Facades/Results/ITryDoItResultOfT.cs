/*
 * Typed try result that exposes separate success, failure and either-outcome results.
 */
namespace Commons.Game.Facades.Results {
	public interface ITryDoItResult<T> : ITryDoItResult where T : ICanDoItResult {
		T SuccessResult { get; }
		ICanDoItResult FailedResult { get; }
		ICanDoItResult AnyResult { get; }
	}
}
