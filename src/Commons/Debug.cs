namespace Commons
{
	/// <summary>
	/// The game's logging facade. It lives in namespace Commons so that every Commons.* file finds
	/// it before UnityEngine.Debug; each call forwards to UnityEngine.Debug.
	/// </summary>
	public static class Debug
	{
		public static void Log(object message)
		{
			UnityEngine.Debug.Log(message);
		}

		public static void LogFormat(string format, params object[] args)
		{
			UnityEngine.Debug.LogFormat(format, args);
		}

		/// <summary>
		/// force marks a message that must be logged even where plain logging is off. Every
		/// message is logged here, so both overloads write alike.
		/// </summary>
		public static void LogFormat(bool force, string format, params object[] args)
		{
			UnityEngine.Debug.LogFormat(format, args);
		}

		public static void LogWarning(object message)
		{
			UnityEngine.Debug.LogWarning(message);
		}

		public static void LogWarningFormat(string format, params object[] args)
		{
			UnityEngine.Debug.LogWarningFormat(format, args);
		}

		public static void LogError(object message)
		{
			UnityEngine.Debug.LogError(message);
		}

		public static void LogErrorFormat(string format, params object[] args)
		{
			UnityEngine.Debug.LogErrorFormat(format, args);
		}
	}
}
