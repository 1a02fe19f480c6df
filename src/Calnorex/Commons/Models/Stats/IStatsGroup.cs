/*
 * Groups stats so they can be fetched by unit as a requested IStat type or listed all together.
 */
using System.Collections.Generic;

namespace Calnorex.Commons.Models.Stats {
    public interface IStatsGroup : ILifecycle {
        T GetStat<T>(IStatUnit unit) where T : IStat;
        ICollection<IStat> GetStats();
    }
}
