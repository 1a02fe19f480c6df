/*
 * Message with an immediacy flag and callbacks for success, server error and connection error.
 */
using Commons.Utils;

namespace Commons.Backend.Messages {
	public interface IOnlineMessage : IMessage {
		bool Immediate { get; }
		void OnSuccess(JSONValue response);
		void OnServerError(string errorCode);
		void OnConnectionError();
	}
}
