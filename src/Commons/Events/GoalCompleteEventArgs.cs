/*
 * Event data for a completed goal and its rewards. The base constructor receives the
 * "GOAL_COMPLETE" string, and Goal is a property inherited from GoalEventArgs.
 */
using Commons.Models.Goals.Definitions;
using Commons.Models.TradeValues;
using System.Collections.Generic;

namespace Commons.Events
{
	public class GoalCompleteEventArgs : GoalEventArgs
	{
		public GoalCompleteEventArgs(GoalDefinition goal, IEnumerable<ITradeValue> rewards) : base("GOAL_COMPLETE")
		{
			Goal = goal;
			Rewards = rewards;
		}
		
		public IEnumerable<ITradeValue> Rewards { get; protected set; }
	}
}
