using System.Collections.Generic;

namespace Commons.Models.Settings.Matchers.Operators
{
	/// <summary>
	/// A relational operator known by the name the settings files use ("ge", "lt", ...).
	/// ToString gives the name, so either form can be stored as text.
	/// </summary>
	public class OperatorType
	{
		private static readonly Dictionary<string, OperatorType> register = new Dictionary<string, OperatorType>();

		public static readonly OperatorType Eq = new OperatorType("eq");
		public static readonly OperatorType Ne = new OperatorType("ne");
		public static readonly OperatorType Gt = new OperatorType("gt");
		public static readonly OperatorType Ge = new OperatorType("ge");
		public static readonly OperatorType Lt = new OperatorType("lt");
		public static readonly OperatorType Le = new OperatorType("le");

		private OperatorType(string name)
		{
			Name = name;
			register.Add(name, this);
		}

		public string Name { get; private set; }

		/// <summary>
		/// Returns null for an unknown name.
		/// </summary>
		public static OperatorType GetByName(string name)
		{
			OperatorType type;
			register.TryGetValue(name ?? string.Empty, out type);
			return type;
		}

		/// <summary>
		/// Whether value1 stands in this relation to value2, e.g. Ge: value1 &gt;= value2.
		/// </summary>
		public bool Operate(long value1, long value2)
		{
			int c = value1.CompareTo(value2);
			switch (Name)
			{
				case "eq": return c == 0;
				case "ne": return c != 0;
				case "gt": return c > 0;
				case "ge": return c >= 0;
				case "lt": return c < 0;
				default: return c <= 0;
			}
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
