/*
 * Command part that can also attempt or perform its work, returning typed results.
 */
using Commons.Game.Facades.Results;

namespace Commons.Game.Facades.Commands {
	public interface ICommandExecutor<T> : ICommandPart where T : ICanDoItResult {
		TryDoItResult<T> TryDoIt();
		T DoIt();
	}
}
