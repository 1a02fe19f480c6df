/*
 * A trade value identified by a type string and carrying a Lock.
 */
using Commons.Models.Locks;

namespace Calnorex.Commons.Models.Trades {
    public interface ITradeValue {
        string Type { get; }
        Lock Lock { get; }
    }
}
