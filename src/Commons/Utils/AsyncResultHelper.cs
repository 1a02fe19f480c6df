namespace Commons.Utils
{
	/// <summary>
	/// Shortcuts for results that are settled when they are made.
	/// </summary>
	public static class AsyncResultHelper
	{
		/// <summary>
		/// The message is kept as given, never formatted.
		/// </summary>
		public static AsyncResult<T> CreateError<T>(string error)
		{
			AsyncResult<T> result = new AsyncResult<T>();
			result.SetError(error);
			return result;
		}
	}
}
