using System;
using Commons.Models.Definitions;

namespace Commons.Events
{
	/// <summary>
	/// The level just reached; one event per level gained.
	/// </summary>
	public class LevelUpEventArgs : EventArgs
	{
		public LevelUpEventArgs(LevelDefinition level)
		{
			Level = level;
		}

		public LevelDefinition Level { get; private set; }
	}
}
