namespace Commons.Game.Facades.Results {
	/// <summary>
	/// What the player chose when told that requirements were missing.
	/// </summary>
	public class MissingRequirementsResult {
	}
}
