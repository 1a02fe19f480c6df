namespace Commons.Models.Goals.Definitions
{
	/// <summary>
	/// Definition of a goal (named by the goal events).
	/// </summary>
	public class GoalDefinition
	{
	}
}
