using System;
using Commons.Models.Goals.Definitions;

namespace Commons.Events
{
	/// <summary>
	/// Base of the goal events: the event name and the goal it concerns.
	/// </summary>
	public class GoalEventArgs : EventArgs
	{
		public GoalEventArgs(string name)
		{
			Name = name;
		}

		public string Name { get; protected set; }
		public GoalDefinition Goal { get; protected set; }
	}
}
