using System.Collections.Generic;
using Commons.Models.Stats;

namespace Commons.Models.Definitions {
	/// <summary>
	/// Stat whose value gives a level. Levels are numbered from 1 in the order given, with
	/// ascending Required values.
	/// </summary>
	public class LeveledStatDefinition : SimpleStatDefinition {
		private readonly List<LevelDefinition> levels = new List<LevelDefinition>();

		public LeveledStatDefinition(IStatUnit unit, int initial, IEnumerable<int> required) : base(unit, initial) {
			foreach (int value in required) {
				levels.Add(new LevelDefinition(levels.Count + 1, value));
			}
		}

		/// <summary>
		/// The highest level whose Required is at most value; the first level for any lower value,
		/// so 0 always has a level.
		/// </summary>
		public LevelDefinition GetLevelByValue(int value) {
			LevelDefinition found = levels[0];
			foreach (LevelDefinition level in levels) {
				if (level.Required <= value) {
					found = level;
				}
			}
			return found;
		}

		/// <summary>
		/// Null past the last level (and below the first).
		/// </summary>
		public LevelDefinition GetLevelByNum(int num) {
			return num >= 1 && num <= levels.Count ? levels[num - 1] : null;
		}
	}
}
