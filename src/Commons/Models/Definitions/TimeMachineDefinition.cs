namespace Commons.Models.Definitions
{
	/// <summary>
	/// Timing of a time machine (named by ITimeSpawnableDefinition).
	/// </summary>
	public class TimeMachineDefinition
	{
	}
}
