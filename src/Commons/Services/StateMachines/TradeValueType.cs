/*
 * Marks a trade value as either a cost or a reward.
 */
namespace Commons.Services.StateMachines
{
    public enum TradeValueType
    {
        COST,
        REWARD
    }
}
