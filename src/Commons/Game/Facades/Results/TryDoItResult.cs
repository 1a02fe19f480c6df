using Commons.Utils;

namespace Commons.Game.Facades.Results {
	/// <summary>
	/// The outcome of trying a command: the success result, or the failed check and the answer to
	/// the missing requirements.
	/// </summary>
	public class TryDoItResult<T> : ITryDoItResult<T> where T : ICanDoItResult {
		public T SuccessResult { get; private set; }
		public ICanDoItResult FailedResult { get; private set; }
		public AsyncResult<MissingRequirementsResult> MissingRequirements { get; private set; }

		public TryDoItResult(T success) {
			SuccessResult = success;
		}

		public TryDoItResult(ICanDoItResult failed, AsyncResult<MissingRequirementsResult> missingRequirements) {
			FailedResult = failed;
			MissingRequirements = missingRequirements;
		}

		public ICanDoItResult AnyResult { get { return FailedResult ?? SuccessResult; } }
		public bool Success { get { return FailedResult == null; } }
		public string Name { get { return AnyResult.Name; } }
		public string Cause { get { return AnyResult.Cause; } }
	}
}
