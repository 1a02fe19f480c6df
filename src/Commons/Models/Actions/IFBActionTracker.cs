/*
 * Disposable FB tracker whose event and transaction sends run as coroutine enumerators.
 */
using System;
using System.Collections;
using Commons.Models.Actions.Definitions;

namespace Commons.Models.Actions {
	public interface IFBActionTracker : IDisposable {
		IEnumerator SendEvent(FBEventData data);
		IEnumerator SendTransaction(FBTransactionData data);
	}
}
