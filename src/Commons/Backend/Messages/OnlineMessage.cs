using Commons.Utils;

namespace Commons.Backend.Messages {
	/// <summary>
	/// A message the server answers at once. ToJSON names the server command (Class) and carries
	/// the timestamp and the body data; the sender reports the outcome through one of the three
	/// callbacks, each of which may be left unset.
	/// </summary>
	public abstract class OnlineMessage : IOnlineMessage {
		protected OnlineMessage(bool immediate) {
			Immediate = immediate;
		}

		public bool Immediate { get; protected set; }
		public long Timestamp { get; set; }

		public SuccessCallback Success { get; set; }
		public ServerErrorCallback ServerError { get; set; }
		public ConnectionErrorCallback ConnectionError { get; set; }

		protected abstract string Class { get; }

		protected abstract JSONObject GetBodyDataJSON();

		public JSONObject ToJSON() {
			return new JSONObject().Add("class", Class).Add("timestamp", Timestamp).Add("data", GetBodyDataJSON());
		}

		public void OnSuccess(JSONValue response) {
			if (Success != null) {
				Success(response);
			}
		}

		public void OnServerError(string errorCode) {
			if (ServerError != null) {
				ServerError(errorCode);
			}
		}

		public void OnConnectionError() {
			if (ConnectionError != null) {
				ConnectionError();
			}
		}
	}
}
