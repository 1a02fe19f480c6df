using System.Collections.Generic;

namespace Commons.Commands.Results
{
	/// <summary>
	/// The outcome of a command: whether it succeeded, the data it produced and the request it
	/// answers. Data and RequestInfo stay null when not given.
	/// </summary>
	public class OperationResult
	{
		public OperationResult(bool success) : this(success, null, null)
		{
		}

		public OperationResult(bool success, Dictionary<string, object> data, Dictionary<string, object> requestInfo)
		{
			Success = success;
			Data = data;
			RequestInfo = requestInfo;
		}

		public bool Success { get; private set; }

		public Dictionary<string, object> Data { get; private set; }

		public Dictionary<string, object> RequestInfo { get; private set; }
	}
}
