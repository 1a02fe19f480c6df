using System;

using UnityEngine;

using Commons.Models.Definitions;
using Commons.Utils;

namespace Commons.Models.Stats
{
    /// <summary>
    /// A stat that regenerate given a time interval, according to a given interval.
    /// </summary>
    public class TimeBasedStat : SimpleStat
    {
        /// <summary>
        /// Seconds accumulated toward the next refill; only grows while below capacity.
        /// </summary>
        private float timeElapsed;

        public TimeBasedStat( TimeBasedStatDefinition definition, int value, IStat capacity, DateTime lastUpdate ) : base( definition, value )
        {
            Capacity = capacity;
            LastUpdate = lastUpdate;
            // Below capacity, the time since the last refill counts toward the next one.
            if( Value < Capacity.Value )
            {
                timeElapsed = ( float )( DateTimeHelper.Current() - lastUpdate ).TotalSeconds;
            }
        }

        public IStat Capacity
        {
            get;
            protected set;
        }

        public DateTime LastUpdate
        {
            get;
            protected set;
        }

        private TimeBasedStatDefinition TimeBasedStatDefinition
        {
            get{ return (TimeBasedStatDefinition)Definition; }
        }

        public float RemainingTime()
        {
            return TimeBasedStatDefinition.Interval - timeElapsed;
        }

        public void Update()
        {
            // At or above capacity no time is counted, so a full stat does not bank refills.
            if( Value < Capacity.Value )
            {
                timeElapsed += Time.deltaTime;

                // Strictly greater, so reaching exactly one interval waits one more frame.
                if( timeElapsed > TimeBasedStatDefinition.Interval )
                {
                    int max = Math.Max( Capacity.Value - Value, 0 );
                    // Example: interval 60 and 130 seconds elapsed gives factor 2, adding 2 unless
                    // capacity allows fewer.
                    int factor = ( int )timeElapsed / TimeBasedStatDefinition.Interval;
                    Add( Math.Min( factor, max ) );

                    // Whole intervals are removed even when the capacity cap added less, keeping
                    // the leftover fraction and moving LastUpdate forward by the same seconds.
                    int seconds = factor * TimeBasedStatDefinition.Interval;
                    timeElapsed -= seconds;
                    LastUpdate = LastUpdate.AddSeconds( seconds );
                }
            }
            else
            {
                // A full stat keeps LastUpdate at the present, so the time it spent full is not
                // caught up as refills when it is loaded again.
                LastUpdate = DateTimeHelper.Current();
            }
        }
    }
}
