using Commons.Models.Definitions;
using Commons.Models.Locks;

namespace Commons.Models.Capabilities {
	/// <summary>
	/// A named storage held by an item definition, whose capacity limit has the given code.
	/// </summary>
	public class Storage : IStorage {
		public Storage(string storageName, int capacityLimitCode, Lock lockValue) {
			StorageName = storageName;
			CapacityLimitCode = capacityLimitCode;
			Lock = lockValue;
		}

		public string Name {
			get { return "storage"; }
		}

		public string StorageName { get; private set; }
		public int CapacityLimitCode { get; private set; }
		public Lock Lock { get; private set; }
		public ItemDefinition ItemDefinition { get; private set; }

		public void SetCapable(ItemDefinition capable) {
			ItemDefinition = capable;
		}
	}
}
