/*
 * Declares a named stat unit and a lifecycle group of stats that are looked up by unit.
 */
using System.Collections.Generic;

namespace Commons.Models.Stats {
	public interface IStatUnit {
		string Name { get; }
	}

	public interface IStatsGroup : ILifecycle {
		T GetStat<T>(IStatUnit unit) where T : IStat;
		ICollection<IStat> GetStats();
	}
}
