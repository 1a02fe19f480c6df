/*
 * Keeps an entity's stats in a dictionary keyed by unit name and returns them cast to the caller's
 * type. Apply and HasChanges are forwarded to the member stats, so the whole group is committed or
 * checked at once.
 */
using System.Collections.Generic;

namespace Commons.Models.Stats
{
    /// <summary>
    /// A stats group is a group of stats applied to an entity.
    /// </summary>
    public class StatsGroup : ILifecycle, IStatsGroup
    {
        /// <summary>
        /// Keyed by stat.Definition.Unit.Name, so two units that share a name would collide.
        /// </summary>
        protected IDictionary<string, IStat> stats = new Dictionary<string, IStat>();

        public StatsGroup()
        {
        }
        public StatsGroup( IEnumerable<IStat> stats )
        {
            foreach( IStat stat in stats )
            {
                AddStat( stat );
            }
        }

        public void AddStat( IStat stat )
        {
            // Adding a second stat for the same unit name throws ArgumentException from
            // Dictionary.Add.
            stats.Add( stat.Definition.Unit.Name, stat );
        }

        public T GetStat<T>( IStatUnit unit ) where T : IStat
        {
            IStat stat;
            if( stats.TryGetValue( unit.Name, out stat ) )
            {
                // Throws InvalidCastException if the stored stat is not a T.
                return ( T )stat;
            }
            else
            {
                // A missing unit throws instead of returning a default.
                throw new KeyNotFoundException( "Stat Not Found= " + unit.Name );
            }
        }

        public ICollection<IStat> GetStats()
        {
            return stats.Values;
        }

        public void Apply()
        {
            foreach( IStat stat in stats.Values )
            {
                stat.Apply();
            }
        }

        public bool HasChanges()
        {
            foreach( IStat stat in stats.Values )
            {
                // Stops at the first stat with pending changes.
                if( stat.HasChanges() )
                {
                    return true;
                }
            }

            return false;
        }
    }
}
