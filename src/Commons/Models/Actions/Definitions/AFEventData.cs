namespace Commons.Models.Actions.Definitions {
	/// <summary>
	/// An app event an IAFActionTracker sends. Nothing in the game reads its members yet.
	/// </summary>
	public class AFEventData {
	}
}
