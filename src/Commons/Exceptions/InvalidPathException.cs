using System;

namespace Commons.Exceptions
{
	/// <summary>
	/// A value path that is not an optional {attribute.path} followed by an optional
	/// (capability.path).
	/// </summary>
	public class InvalidPathException : Exception
	{
		public InvalidPathException(string path) : base("Invalid value path: " + path)
		{
		}
	}
}
