/*
 * Command with a settable timestamp that can produce an IMessage.
 */
using Commons.Backend.Messages;

namespace Commons.Commands {
	public interface ICommand {
		long Timestamp { get; set; }
		IMessage GetMessage();
	}
}
