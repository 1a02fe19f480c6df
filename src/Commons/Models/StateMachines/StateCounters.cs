using System.Collections.Generic;

namespace Commons.Models.StateMachines {
	/// <summary>
	/// Named counters of a state machine: an action adds its counters to the item's, and entering
	/// a state keeps only the counters it names. An absent counter reads 0.
	/// </summary>
	public class StateCounters {
		private Dictionary<string, int> counters = new Dictionary<string, int>();

		public int this[string name] {
			get {
				int value;
				counters.TryGetValue(name, out value);
				return value;
			}
			set { counters[name] = value; }
		}

		public void Add(StateCounters other) {
			foreach (KeyValuePair<string, int> counter in other.counters) {
				this[counter.Key] += counter.Value;
			}
		}

		public void Keep(ICollection<string> names) {
			foreach (string name in new List<string>(counters.Keys)) {
				if (names == null || !names.Contains(name)) {
					counters.Remove(name);
				}
			}
		}
	}
}
