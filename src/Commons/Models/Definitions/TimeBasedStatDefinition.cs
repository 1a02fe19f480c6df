using Commons.Models.Stats;

namespace Commons.Models.Definitions {
	/// <summary>
	/// Stat that refills one unit every Interval seconds up to the value of the Capacity stat.
	/// </summary>
	public class TimeBasedStatDefinition : SimpleStatDefinition {
		public TimeBasedStatDefinition(IStatUnit unit, int initial, int interval, IStatUnit capacity) : base(unit, initial) {
			Interval = interval;
			Capacity = capacity;
		}

		public int Interval { get; private set; }

		public IStatUnit Capacity { get; private set; }
	}
}
