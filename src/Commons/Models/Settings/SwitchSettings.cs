using System.Collections.Generic;
using Commons.Models.Switches.Definitions;

namespace Commons.Models.Settings
{
	/// <summary>
	/// The switch definitions of the settings file, by name.
	/// </summary>
	public class SwitchSettings : ISettings
	{
		private readonly Dictionary<string, SwitchDefinition> switches = new Dictionary<string, SwitchDefinition>();

		public IEnumerable<string> Keys
		{
			get { return switches.Keys; }
		}

		/// <summary>
		/// A later definition with the same name replaces the earlier one.
		/// </summary>
		public void Add(SwitchDefinition definition)
		{
			switches[definition.Name] = definition;
		}

		/// <summary>
		/// Returns null for a name with no definition.
		/// </summary>
		public SwitchDefinition GetSwithByName(string name)
		{
			SwitchDefinition definition;
			switches.TryGetValue(name, out definition);
			return definition;
		}
	}
}
