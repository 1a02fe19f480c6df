using System;
using System.Globalization;
using System.Reflection;

namespace Commons.Utils
{
	/// <summary>
	/// Reflection shortcuts for the injector and the data extractors. Members are looked up public
	/// or not, on the type and then on its base types.
	/// </summary>
	public static class ReflectionHelper
	{
		private const BindingFlags MemberFlags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;

		/// <summary>
		/// Resolves a type by full or short name in any loaded assembly, for example
		/// "Commons.Native.NativeAccess" or "GameObject". Generic names in the CLR form, such as
		/// "System.Collections.Generic.List`1[GameObject]", resolve their arguments the same way.
		/// Null or empty gives null, and so does a name that matches nothing.
		/// </summary>
		public static Type GetCustomType(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}
			return Type.GetType(name.Trim(), null, ResolveType, false);
		}

		/// <summary>
		/// Sets a property (whatever its setter's visibility) or a field. A string value is
		/// converted to the member's type: numbers, bool, enums by name and Type by name.
		/// </summary>
		public static void SetProperty(object target, string name, object value)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				PropertyInfo property = t.GetProperty(name, MemberFlags);
				if (property != null && property.GetSetMethod(true) != null)
				{
					property.SetValue(target, ConvertValue(value, property.PropertyType), null);
					return;
				}
				FieldInfo field = t.GetField(name, MemberFlags);
				if (field != null)
				{
					field.SetValue(target, ConvertValue(value, field.FieldType));
					return;
				}
			}
			throw new ArgumentException("No property or field '" + name + "' on " + target.GetType().FullName, "name");
		}

		/// <summary>
		/// A method with no parameters, or null when there is none.
		/// </summary>
		public static MethodInfo FindEmptyMethod(object target, string name)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo method = t.GetMethod(name, MemberFlags, null, Type.EmptyTypes, null);
				if (method != null)
				{
					return method;
				}
			}
			return null;
		}

		/// <summary>
		/// The value of a property or field, or null when the member does not exist.
		/// </summary>
		public static object GetProperty(object target, string name)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				PropertyInfo property = t.GetProperty(name, MemberFlags);
				if (property != null && property.GetGetMethod(true) != null)
				{
					return property.GetValue(target, null);
				}
				FieldInfo field = t.GetField(name, MemberFlags);
				if (field != null)
				{
					return field.GetValue(target);
				}
			}
			return null;
		}

		/// <summary>
		/// Same lookup as GetProperty; a null target gives null.
		/// </summary>
		public static object GetParameterValue(object target, string name)
		{
			return target == null ? null : GetProperty(target, name);
		}

		private static object ConvertValue(object value, Type type)
		{
			string text = value as string;
			if (text == null || type.IsAssignableFrom(typeof(string)))
			{
				return value;
			}
			Type inner = Nullable.GetUnderlyingType(type) ?? type;
			if (inner.IsEnum)
			{
				return Enum.Parse(inner, text, true);
			}
			if (inner == typeof(Type))
			{
				return GetCustomType(text);
			}
			return Convert.ChangeType(text, inner, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Called by Type.GetType for each simple name in a (possibly generic) type name. A full
		/// name wins over a short one.
		/// </summary>
		private static Type ResolveType(Assembly assembly, string name, bool ignoreCase)
		{
			if (assembly != null)
			{
				return assembly.GetType(name, false, ignoreCase);
			}
			Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
			foreach (Assembly a in assemblies)
			{
				Type type = a.GetType(name, false, ignoreCase);
				if (type != null)
				{
					return type;
				}
			}
			foreach (Assembly a in assemblies)
			{
				foreach (Type type in GetTypes(a))
				{
					if (type != null && type.Name == name && !IsSystemNamespace(type.Namespace))
					{
						return type;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Short names never pick System or Microsoft types; those need their full name, as in
		/// "System.Int32".
		/// </summary>
		private static bool IsSystemNamespace(string ns)
		{
			return ns != null && (ns == "System" || ns.StartsWith("System.") || ns == "Microsoft" || ns.StartsWith("Microsoft."));
		}

		private static Type[] GetTypes(Assembly assembly)
		{
			try
			{
				return assembly.GetTypes();
			}
			catch (ReflectionTypeLoadException e)
			{
				return e.Types;
			}
		}
	}
}
