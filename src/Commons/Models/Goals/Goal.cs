namespace Commons.Models.Goals
{
	/// <summary>
	/// A goal of the user (named by IGoalService).
	/// </summary>
	public class Goal
	{
	}
}
