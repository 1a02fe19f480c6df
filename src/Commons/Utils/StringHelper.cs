using System.Collections.Generic;

namespace Commons.Utils
{
	/// <summary>
	/// Text helpers used to turn path names into property names.
	/// </summary>
	public static class StringHelper
	{
		/// <summary>
		/// "order" gives "Order"; null and empty text come back as they are.
		/// </summary>
		public static string UppercaseFirst(this string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return text;
			}
			return char.ToUpperInvariant(text[0]) + text.Substring(1);
		}

		public static IEnumerable<string> UppercaseFirst(this IEnumerable<string> texts)
		{
			foreach (string text in texts)
			{
				yield return text.UppercaseFirst();
			}
		}
	}
}
