/*
 * Event data for an authentication attempt. Success tells a credentials result or a no-argument
 * success apart from a failure that carries an error message.
 */
using Commons.Models.Social;

namespace Commons.Events
{
	public class AuthenticationEventArgs : BasicEventArgs
	{
		public AuthenticationEventArgs(Credentials credentials) 
		{
			Success = true;
			Credentials = credentials;
		}

		/// <summary>
		/// Failure leaves Credentials null, so HasCredentials is false.
		/// </summary>
		public AuthenticationEventArgs(string error) 
		{
			Success = false;
			Message = error;
		}

		/// <summary>
		/// Success without credentials: HasCredentials is false here too.
		/// </summary>
		public AuthenticationEventArgs()
		{
			Success = true;
			Message = string.Empty;
		}	

		public bool Success { get; protected set; }
		public Credentials Credentials { get; protected set; }
		public string Message { get; protected set; }

		public bool HasCredentials
		{
			get { return Credentials != null; }
		}

		public override string ToString()
		{
			return string.Format("[AuthenticationEventArgs: Success={0}, Credentials={1}, Message={2}]", Success, Credentials, Message);
		}
	}
}
