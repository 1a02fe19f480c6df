using Commons.Models.Capabilities;
using Commons.Models.Locks;

namespace Commons.Models.Definitions {
	/// <summary>
	/// What every item of one code shares; its capabilities describe how such items behave.
	/// </summary>
	public class ItemDefinition : Capable, IItemDefinition {
		public ItemDefinition(int code, string name) {
			Code = code;
			Name = name;
		}

		public int Code { get; protected set; }
		public string Name { get; protected set; }

		/// <summary>
		/// The item type named in the settings (for example "animal" or "building").
		/// </summary>
		public string Type { get; set; }

		/// <summary>
		/// Keeps the item from the player until open; null for none.
		/// </summary>
		public Lock Lock { get; set; }
	}
}
