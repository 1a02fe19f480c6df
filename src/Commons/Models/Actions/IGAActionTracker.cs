/*
 * GA tracker whose sends for events, views, exceptions, timings and transactions return
 * enumerators for coroutine use. Custom dimensions are set synchronously by an int index.
 */
using System.Collections;
using Commons.Models.Actions.Definitions;

namespace Commons.Models.Actions {
	public interface IGAActionTracker {
		IEnumerator SendEvent(GAEventData data);
		IEnumerator SendEvent(string category, string action, string label, long optValue);
		IEnumerator SendView(string name);
		IEnumerator SendException(string message, bool fatal = false);
		IEnumerator SendTiming(GAEventData data);
		IEnumerator SendTiming(string category, long intervalInMilliseconds, string name, string label);
		IEnumerator SendTransaction(GATransactionData data);
		void SetCustomDimension(int idx, string value);
	}
}
