namespace Commons.Models.Goals
{
	/// <summary>
	/// The goals of the user (named by IGoalService).
	/// </summary>
	public class UserGoals
	{
	}
}
