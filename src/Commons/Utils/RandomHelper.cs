using System;
using System.Text;

namespace Commons.Utils
{
	/// <summary>
	/// Random values for ids and tokens. Not for secrets that need a cryptographic source.
	/// </summary>
	public static class RandomHelper
	{
		private const string Chars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";

		private static readonly Random random = new Random();

		/// <summary>
		/// Letters and digits, for example "aZ3kq9PbX1" for length 10.
		/// </summary>
		public static string GenerateRandomString(int length)
		{
			StringBuilder builder = new StringBuilder(length);
			for (int i = 0; i < length; i++)
			{
				builder.Append(Chars[random.Next(Chars.Length)]);
			}
			return builder.ToString();
		}
	}
}
