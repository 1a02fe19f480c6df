using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Commons.Utils
{
	/// <summary>
	/// Helpers for enumerators and for printing collections.
	/// </summary>
	public static class CollectionsHelper
	{
		/// <summary>
		/// Runs a coroutine and the enumerators it yields, one level after another, so an
		/// exception thrown at any depth ends the whole run and goes to onError instead of the
		/// caller. Other yielded values (null, waits) are passed on. With no onError the
		/// exception is logged.
		/// </summary>
		public static IEnumerator SafeEnumerator(IEnumerator enumerator, Action<Exception> onError)
		{
			Stack<IEnumerator> stack = new Stack<IEnumerator>();
			stack.Push(enumerator);
			while (stack.Count > 0)
			{
				IEnumerator top = stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					if (onError != null)
					{
						onError(e);
					}
					else
					{
						UnityEngine.Debug.LogException(e);
					}
					yield break;
				}
				if (!moved)
				{
					stack.Pop();
				}
				else if (top.Current is IEnumerator)
				{
					stack.Push((IEnumerator) top.Current);
				}
				else
				{
					yield return top.Current;
				}
			}
		}

		/// <summary>
		/// For example "{a=1, b=2}".
		/// </summary>
		public static string ToString<K, V>(IDictionary<K, V> dictionary)
		{
			if (dictionary == null)
			{
				return "null";
			}
			StringBuilder builder = new StringBuilder("{");
			foreach (KeyValuePair<K, V> pair in dictionary)
			{
				if (builder.Length > 1)
				{
					builder.Append(", ");
				}
				builder.Append(pair.Key).Append('=').Append(pair.Value);
			}
			return builder.Append('}').ToString();
		}
	}
}
