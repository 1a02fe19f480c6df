namespace Commons.Models.Timers
{
	/// <summary>
	/// A time machine, known by its integer code to ITimeMachineService and ITimeMachineDao. Nothing
	/// in the game reads its members yet.
	/// </summary>
	public class TimeMachine
	{
	}
}
