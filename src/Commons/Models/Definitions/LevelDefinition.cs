namespace Commons.Models.Definitions {
	/// <summary>
	/// Level number Num, reached once the stat's value is at least Required.
	/// </summary>
	public class LevelDefinition {
		public LevelDefinition(int num, int required) {
			Num = num;
			Required = required;
		}

		public int Num { get; private set; }

		public int Required { get; private set; }

		public override string ToString() {
			return "Level " + Num;
		}
	}
}
