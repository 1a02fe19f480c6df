/*
 * Delegate invoked with the OperationResult of a command.
 */
using Commons.Commands.Results;

namespace Commons.Commands {
	public delegate void CommandCallback(OperationResult result);
}
