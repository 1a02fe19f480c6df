namespace Commons.Utils
{
	/// <summary>
	/// Calls a function of the web page that holds the player, with one JSON argument, through
	/// the engine.
	/// </summary>
	public class JavaScriptConnector
	{
		public void Call(string function, JSONObject arg)
		{
			UnityEngine.Application.ExternalCall(function, arg.ToString());
		}
	}
}
