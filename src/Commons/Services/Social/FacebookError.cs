using Prime31;

namespace Commons.Services.Social
{
	/// <summary>
	/// A failure reported by the Facebook SDK, reduced to its code and message.
	/// </summary>
	public class FacebookError
	{
		public int Code { get; private set; }

		public string Message { get; private set; }

		/// <summary>
		/// A null error gives code 0 and the message "unknown".
		/// </summary>
		public static FacebookError Parse(P31Error error)
		{
			if(error == null)
			{
				return new FacebookError { Code = 0, Message = "unknown" };
			}
			return new FacebookError { Code = error.code, Message = error.message };
		}

		public override string ToString()
		{
			return string.Format("[FacebookError: Code={0}, Message={1}]", Code, Message);
		}
	}
}
