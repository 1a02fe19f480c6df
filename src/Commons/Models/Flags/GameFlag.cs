namespace Commons.Models.Flags
{
	/// <summary>
	/// A game flag the server stores for the user (named by ICommandService).
	/// </summary>
	public class GameFlag
	{
	}
}
