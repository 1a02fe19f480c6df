/*
 * Smallest command contract: it reports through an ICanDoItResult whether it can run.
 */
using Commons.Game.Facades.Results;

namespace Commons.Game.Facades.Commands {
	public interface ICommandPart {
		ICanDoItResult CanDoIt();
	}
}
