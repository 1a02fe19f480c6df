/*
 * Trade values that can combine with another value and be matched by a string key.
 */
namespace Commons.Models.TradeValues
{
    public interface IMergeableTradeValue
    {
        ITradeValue Merge(ITradeValue other);

        string GetKey();
    }
}
