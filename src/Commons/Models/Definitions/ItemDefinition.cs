using Commons.Models.Capabilities;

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
	}
}
