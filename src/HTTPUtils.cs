using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// HTTP helpers. In the global namespace so that callers with or without Commons.Utils find it.
/// </summary>
public static class HTTPUtils
{
	public const string GET = "GET";

	/// <summary>
	/// Case-insensitive, for example "post" gives HTTPVerb.POST. An unknown verb throws.
	/// </summary>
	public static Prime31.HTTPVerb Parse(string verb)
	{
		return (Prime31.HTTPVerb) Enum.Parse(typeof(Prime31.HTTPVerb), verb, true);
	}

	/// <summary>
	/// "a=1&amp;b=x%20y" gives {a: "1", b: "x y"}. A leading '?' is skipped, '+' reads as a
	/// space, a key without '=' gets an empty value and a repeated key keeps its last value.
	/// </summary>
	public static Dictionary<string, string> ParseQueryString(string query)
	{
		Dictionary<string, string> result = new Dictionary<string, string>();
		if (string.IsNullOrEmpty(query))
		{
			return result;
		}
		foreach (string pair in query.TrimStart('?').Split('&'))
		{
			if (pair.Length == 0)
			{
				continue;
			}
			int eq = pair.IndexOf('=');
			string key = eq < 0 ? pair : pair.Substring(0, eq);
			string value = eq < 0 ? string.Empty : pair.Substring(eq + 1);
			result[Decode(key)] = Decode(value);
		}
		return result;
	}

	public static void OpenURL(string url)
	{
		Application.OpenURL(url);
	}

	private static string Decode(string text)
	{
		return Uri.UnescapeDataString(text.Replace('+', ' '));
	}
}
