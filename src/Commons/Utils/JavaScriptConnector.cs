namespace Commons.Utils
{
	/// <summary>
	/// Calls a function of the web page that holds the player, with one JSON argument. Here no
	/// page holds the player, so the call is only logged.
	/// </summary>
	public class JavaScriptConnector
	{
		public void Call(string function, JSONObject arg)
		{
			Debug.LogFormat("JavaScript call {0}({1})", function, arg);
		}
	}
}
