namespace Commons.Models.Goals.Definitions
{
	/// <summary>
	/// Definition of a goal task (named by IRetroactiveTaskProcessor).
	/// </summary>
	public class TaskDefinition
	{
	}
}
