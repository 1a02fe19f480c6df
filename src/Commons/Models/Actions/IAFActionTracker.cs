/*
 * Contract for sending event and transaction data, each returned as an enumerator that callers
 * step through.
 */
using System.Collections;

using Commons.Models.Actions.Definitions;

namespace Commons.Models.Actions
{
    public interface IAFActionTracker
    {
        IEnumerator SendEvent(AFEventData data);
        IEnumerator SendTransaction(AFTransactionData data);
    }
}
