/*
 * Declares storage for one GamingStats value with no key, read with Get and written with Set.
 */
using Calnorex.Commons.Models.Gaming;

namespace Calnorex.Commons.Daos.Gaming {
    public interface IGamingStatsDao {
        GamingStats Get();
        void Set(GamingStats stats);
    }
}
