using System.Collections.Generic;
using Commons.Models.Stats;
using Commons.Models.TradeValues;

namespace Commons.Models.Definitions {
	/// <summary>
	/// Daily bonus streak: one bonus for each day of a cycle of MaxDays days, the number of
	/// bonuses given.
	/// </summary>
	public class DailyBonusStatDefinition : SimpleStatDefinition {
		private readonly List<ITradeValue> bonuses;

		public DailyBonusStatDefinition(IStatUnit unit, int initial, IEnumerable<ITradeValue> bonuses) : base(unit, initial) {
			this.bonuses = new List<ITradeValue>(bonuses);
		}

		public int MaxDays {
			get { return bonuses.Count; }
		}

		/// <summary>
		/// The bonus of the streak's day in the cycle (streak of at least 1): with 7 days, streak 8
		/// gives the bonus of day 1.
		/// </summary>
		public ITradeValue GetBonus(int streak) {
			return bonuses[(streak - 1) % MaxDays];
		}
	}
}
