/*
 * Reports whether something succeeded, together with a name and a cause string.
 */
namespace Commons.Game.Facades.Results {
	public interface ICanDoItResult {
		bool Success { get; }
		string Name { get; }
		string Cause { get; }
	}
}
