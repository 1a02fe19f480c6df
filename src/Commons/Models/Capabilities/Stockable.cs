namespace Commons.Models.Capabilities {
	/// <summary>
	/// Keeps the items of a definition in the named storage.
	/// </summary>
	public class Stockable : IStockable {
		public Stockable(string storage, bool gameFeature) {
			Storage = storage;
			GameFeature = gameFeature;
		}

		public string Name {
			get { return "stockable"; }
		}

		public string Storage { get; private set; }
		public bool GameFeature { get; private set; }
	}
}
