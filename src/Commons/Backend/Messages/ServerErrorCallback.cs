/*
 * Delegate type for handlers that receive a server error code string.
 */
namespace Commons.Backend.Messages {
	public delegate void ServerErrorCallback(string errorCode);
}
