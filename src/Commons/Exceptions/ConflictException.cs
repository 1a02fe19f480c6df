using System;

namespace Commons.Exceptions {
	/// <summary>
	/// Thrown when an item or expansion does not fit the grid as it is.
	/// </summary>
	public class ConflictException : Exception {
		public ConflictException(string message) : base(message) {
		}
	}
}
