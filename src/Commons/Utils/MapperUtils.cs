using System;
using System.Collections.Generic;

namespace Commons.Utils
{
	/// <summary>
	/// Helpers for turning context attribute text into values.
	/// </summary>
	public static class MapperUtils
	{
		/// <summary>
		/// Resolves each comma separated name with ReflectionHelper.GetCustomType, for example
		/// "GameObject, System.Int32". Commas inside brackets belong to a generic name. Null or
		/// empty text gives an empty array; a name that resolves to nothing throws
		/// ArgumentException.
		/// </summary>
		public static Type[] GetCommaSeparatedTypes(string names)
		{
			List<Type> types = new List<Type>();
			if (string.IsNullOrEmpty(names))
			{
				return types.ToArray();
			}
			int depth = 0;
			int start = 0;
			for (int i = 0; i <= names.Length; i++)
			{
				if (i == names.Length || (names[i] == ',' && depth == 0))
				{
					string name = names.Substring(start, i - start).Trim();
					Type type = ReflectionHelper.GetCustomType(name);
					if (type == null)
					{
						throw new ArgumentException("Unknown type '" + name + "'", "names");
					}
					types.Add(type);
					start = i + 1;
				}
				else if (names[i] == '[')
				{
					depth++;
				}
				else if (names[i] == ']')
				{
					depth--;
				}
			}
			return types.ToArray();
		}
	}
}
