namespace Commons.Models.Scores
{
	/// <summary>
	/// A high score entry (named by IHighScoreService).
	/// </summary>
	public class HighScore
	{
	}
}
