/*
 * Delegate type for handlers that receive a successful response as a JSONValue.
 */
using Commons.Utils;

namespace Commons.Backend.Messages {
	public delegate void SuccessCallback(JSONValue response);
}
