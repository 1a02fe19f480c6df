/*
 * Defines named units as static instances. Each one registers itself by name in a shared
 * dictionary at construction, so GetByName can map a stored name back to the same instance.
 */
using System.Collections.Generic;

namespace Commons.Models.Stats
{
    /// <summary>
    /// A simple stat unit is just a named instance.
    /// </summary>
    [System.Serializable]
    public class StatUnit : IStatUnit
    {
        /// <summary>
        /// Declared before the unit fields so it already exists when their initializers run; static
        /// initializers run in textual order.
        /// </summary>
        protected static Dictionary<string, StatUnit> register = new Dictionary<string, StatUnit>();

        public static StatUnit Credits = new StatUnit( "credits" );
        public static StatUnit Coins = new StatUnit( "coins" );
        public static StatUnit Xp = new StatUnit( "xp" );
        public static StatUnit Energy = new StatUnit( "energy" );
        public static StatUnit EnergyMax = new StatUnit( "energy_max" );
        public static StatUnit DailyBonus = new StatUnit( "daily_bonus" );
        public static StatUnit Neighbors = new StatUnit( "neighbors" );

        /// <summary>
        /// Register a name.
        /// </summary>
        /// <param name="name">Name.</param>
        protected StatUnit( string name )
        {
            Name = name;
            // Dictionary.Add throws on a repeated name, so each name can be constructed only once.
            register.Add( name, this );
        }

        public string Name
        {
            get;
            private set;
        }

        public static StatUnit GetByName( string name )
        {
            // Unknown names give null rather than an exception.
            return register.ContainsKey( name ) ? register[ name ] : null;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
