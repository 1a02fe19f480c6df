using Commons.Backend;
using Commons.Backend.Messages;
using Commons.Commands.Results;
using Commons.Utils;

namespace Commons.Commands
{
	/// <summary>
	/// A command the server runs at once: Execute sends its message through BackendConnector and
	/// hands the callback the result of ProcessResponse, or a failed result when the server
	/// answers with an error or cannot be reached.
	/// </summary>
	public abstract class OnlineCommand : ICommand
	{
		public IBackendConnector BackendConnector { protected get; set; }

		public long Timestamp { get; set; }

		protected abstract OnlineMessage CreateOnlineMessage();

		protected abstract OperationResult ProcessResponse(JSONValue response);

		public IMessage GetMessage()
		{
			OnlineMessage message = CreateOnlineMessage();
			message.Timestamp = Timestamp;
			return message;
		}

		public void Execute(CommandCallback callback)
		{
			OnlineMessage message = (OnlineMessage)GetMessage();
			message.Success = response => callback(ProcessResponse(response));
			message.ServerError = code => callback(new OperationResult(false));
			message.ConnectionError = () => callback(new OperationResult(false));
			BackendConnector.Send(message);
		}
	}
}
