using Commons.Models.Locks;

namespace Commons.Models.Switches.Definitions
{
	/// <summary>
	/// A switch as the settings define it: off when not Enabled, otherwise on while its lock (if
	/// any) is open.
	/// </summary>
	public class SwitchDefinition
	{
		public SwitchDefinition(string name, bool enabled, Lock lockObject)
		{
			Name = name;
			Enabled = enabled;
			Lock = lockObject;
		}

		public string Name { get; private set; }

		public bool Enabled { get; private set; }

		public Lock Lock { get; private set; }
	}
}
