namespace Commons.Models.Goals
{
	/// <summary>
	/// A task of a goal (named by IGoalDao).
	/// </summary>
	public class Task
	{
	}
}
