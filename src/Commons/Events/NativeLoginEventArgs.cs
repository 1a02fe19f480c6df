using System;
using Commons.Backend;
using Commons.Models.Social;

namespace Commons.Events
{
	/// <summary>
	/// Outcome of a TELRILOR login. When HasOtherAccount is set, Message holds the merge data as
	/// JSON text.
	/// </summary>
	public class NativeLoginEventArgs : EventArgs
	{
		public NativeLoginEventArgs(Credentials credentials, LoginResponse response, bool hasOtherAccount)
		{
			Credentials = credentials;
			Success = response.Success;
			Session = response.Session;
			HasOtherAccount = hasOtherAccount;
			Message = response.ErrorMessage;
		}

		public bool Success { get; private set; }

		public Session Session { get; private set; }

		public Credentials Credentials { get; private set; }

		public bool HasOtherAccount { get; private set; }

		public string Message { get; private set; }
	}
}
