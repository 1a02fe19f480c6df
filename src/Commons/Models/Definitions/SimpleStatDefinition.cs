using Commons.Models.Stats;

namespace Commons.Models.Definitions {
	/// <summary>
	/// Stat counted in a unit, starting at Initial for a new user.
	/// </summary>
	public class SimpleStatDefinition : IStatDefinition {
		public SimpleStatDefinition(IStatUnit unit, int initial) {
			Unit = unit;
			Initial = initial;
		}

		public IStatUnit Unit { get; private set; }

		public int Initial { get; private set; }
	}
}
