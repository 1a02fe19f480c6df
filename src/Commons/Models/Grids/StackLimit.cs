namespace Commons.Models.Grids {
	/// <summary>
	/// How many items lie on top of an item (CurrentValue) and how many may (Limit).
	/// </summary>
	public class StackLimit {
		public StackLimit(int limit) {
			Limit = limit;
		}

		public int Limit { get; set; }
		public int CurrentValue { get; set; }

		public bool CanAddItem() {
			return CurrentValue < Limit;
		}

		public override string ToString() {
			return string.Format("{0}/{1}", CurrentValue, Limit);
		}
	}
}
