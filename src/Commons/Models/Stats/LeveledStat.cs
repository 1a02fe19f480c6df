/*
 * Tracks a stat whose value maps to a level through the definition's lookups, and reports both the
 * progress toward the next level and which levels have been crossed. The constructor records the
 * starting level number as a baseline. GetUpdatedLevels lists every level above that baseline up
 * to the current one and, when asked, moves the baseline forward so each crossed level is reported
 * once. Every nonzero subtraction or negative addition is refused, so the value can only grow
 * through Add.
 */
using System;
using System.Collections.Generic;

using Commons.Models.Definitions;

namespace Commons.Models.Stats
{
    /// <summary>
    /// A leveled stat is both a stat with a value and a level that is calculated
    /// from this value.
    /// </summary>
    public class LeveledStat : SimpleStat
    {
        /// <summary>
        /// Baseline level number. It is set from the starting value and advanced only by
        /// GetUpdatedLevels(true).
        /// </summary>
        private int initialNum;

        // Initialisation
        public LeveledStat( LeveledStatDefinition definition ) : this( definition, 0 )
        {
        }
        public LeveledStat( LeveledStatDefinition definition, int value ) : base( definition, value )
        {
            // The base constructor has already set Delta to 0, so Value here is the starting
            // value.
            initialNum = GetLevel().Num;
        }

        public LeveledStatDefinition LeveledStatDefinition
        {
            get{ return (LeveledStatDefinition)Definition; }
        }

        public int Progress
        {
            get
            {
                LevelDefinition level = LeveledStatDefinition.GetLevelByValue( Value );
                LevelDefinition nextLevel = LeveledStatDefinition.GetLevelByNum( level.Num + 1 );
                // A missing next level, or one whose requirement is not higher, yields 0, which
                // also keeps the division below from dividing by zero.
                if( nextLevel != null && nextLevel.Required > level.Required )
                {
                    // Gives the percentage of the way from this level's requirement to the next.
                    // For example, requirements 100 and 200 with Value 150 give floor(50 * 100 /
                    // 100) = 50.
                    return ( int )Math.Floor( (double)( Value - level.Required ) * 100 / ( nextLevel.Required - level.Required ) );
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Because the base CanAdd defers negative amounts to this method, negative additions are
        /// rejected too.
        /// </summary>
        public override bool CanSubstract(int value)
        {
            return false;
        }

        public LevelDefinition GetLevel()
        {
            return LeveledStatDefinition.GetLevelByValue( Value );
        }

        public LevelDefinition GetLevelByValue( int value )
        {
            return LeveledStatDefinition.GetLevelByValue( value );
        }

        public int GetRequiredValue( int num )
        {
            return LeveledStatDefinition.GetLevelByNum( num ).Required;
        }

        public IEnumerable<LevelDefinition> GetUpdatedLevels( bool update )
        {
            int currentNum = GetLevel().Num;
            // If the current level is below the baseline, size clamps to 0 and the loop below adds
            // nothing, so the result is empty.
            int size = Math.Max( currentNum - initialNum, 0 );
            IList<LevelDefinition> levelDefinitions = new List<LevelDefinition>( size );
            // For example, a baseline of 2 and a current level of 5 return levels 3, 4 and 5.
            for( int i = initialNum + 1; i <= currentNum; i++ )
            {
                levelDefinitions.Add( LeveledStatDefinition.GetLevelByNum( i ) );
            }

            // Passing false lets a caller look without consuming, so the same levels come back on
            // the next call.
            if( update )
            {
                initialNum = currentNum;
            }

            return levelDefinitions;
        }
    }
}
