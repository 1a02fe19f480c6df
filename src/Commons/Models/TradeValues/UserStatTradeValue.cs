/*
 * Records a change of Delta units of one stat. TradeValueMapper builds one from each cost or
 * reward element, and sets Lock only for a reward.
 */
using Commons.Models.Locks;
using Commons.Models.Stats;

namespace Commons.Models.TradeValues
{
    /// <summary>
    /// A change of one user stat, Delta units of Unit (coins, credits, xp, ...).
    /// </summary>
    public class UserStatTradeValue : ITradeValue
    {
        /// <summary>
        /// Every instance reports this value as its Type.
        /// </summary>
        public const string TYPE = "userStat";

        public UserStatTradeValue(StatUnit unit, int delta)
        {
            Unit = unit;
            Delta = delta;
        }

        public StatUnit Unit { get; private set; }

        public int Delta { get; private set; }

        public string Type
        {
            get { return TYPE; }
        }

        public Lock Lock { get; set; }

        public override string ToString()
        {
            return string.Format("[UserStatTradeValue: Unit={0}, Delta={1}]", Unit, Delta);
        }
    }
}
