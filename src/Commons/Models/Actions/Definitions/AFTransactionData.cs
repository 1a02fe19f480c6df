namespace Commons.Models.Actions.Definitions {
	/// <summary>
	/// A purchase an IAFActionTracker sends. Nothing in the game reads its members yet.
	/// </summary>
	public class AFTransactionData {
	}
}
