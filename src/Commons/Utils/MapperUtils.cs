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
		/// "GameObject, System.Int32". Null or empty text gives an empty array; a name that
		/// resolves to nothing throws ArgumentException.
		/// </summary>
		public static Type[] GetCommaSeparatedTypes(string names)
		{
			List<Type> types = new List<Type>();
			if (string.IsNullOrEmpty(names))
			{
				return types.ToArray();
			}
			foreach (string name in names.Split(','))
			{
				Type type = ReflectionHelper.GetCustomType(name);
				if (type == null)
				{
					throw new ArgumentException("Unknown type '" + name.Trim() + "'", "names");
				}
				types.Add(type);
			}
			return types.ToArray();
		}
	}
}
