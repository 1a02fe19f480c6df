/*
 * A trade value exposes a type string and the Lock attached to it.
 */
using Commons.Models.Locks;
namespace Commons.Models.TradeValues
{
    public interface ITradeValue
    {
        string Type
        {
            get;
        }

        Lock Lock
        {
            get;
        }
    }
}
