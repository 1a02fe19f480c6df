namespace Commons.Models.Grids {
	/// <summary>
	/// Most items that may lie on top of an item of a definition.
	/// </summary>
	public class StackLimitDefinition {
		public StackLimitDefinition(int limit) {
			Limit = limit;
		}

		public int Limit { get; protected set; }
	}
}
