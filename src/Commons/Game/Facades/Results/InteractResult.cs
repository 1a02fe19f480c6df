namespace Commons.Game.Facades.Results
{
	/// <summary>
	/// The outcome of the player's interaction with an item: whether it was done, the interaction's
	/// name and, on failure, the cause.
	/// </summary>
	public class InteractResult : ICanDoItResult
	{
		public bool Success { get; set; }
		public string Name { get; set; }
		public string Cause { get; set; }
	}
}
