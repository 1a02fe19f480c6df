using System;
using System.Collections;
using UnityEngine;
using Calnorex.Commons.Utils.Threading;
using Commons.Utils;

namespace Calnorex.Commons.Utils.Unity {

    /// <summary>
    /// This intarface is intended to encapsulate the Unity runtime StartCoroutine/StopCoroutine method calls
    /// What it adds is the behaviour of ignoring the break by an excepction function.
    /// </summary>
    public interface ICoroutineRunner {
        /// <summary>
        /// Wraps StartCoroutine so an exception inside the coroutine goes to a handler instead of
        /// silently ending it.
        /// </summary>
        Coroutine Execute(IEnumerator action);

        /// <summary>
        /// The key lets Stop find and end the same coroutine later.
        /// </summary>
        Coroutine Execute(IEnumerator action, string key);

        Coroutine Execute(IEnumerator action, bool offload);

        Coroutine Execute(IEnumerator action, Action<Exception> exceptionHandler);

        Coroutine Execute(IEnumerator action, Action<Exception> exceptionHandler, bool offload);
        
        /// <summary>
        /// Waits until the async result is done, then calls OnDone with it.
        /// </summary>
        Coroutine ExecuteAsync<T>(AsyncResult<T> result, Action<AsyncResult<T>> OnDone);

        /// <summary>
        /// Returns an enumerator to be driven by the caller instead of starting a coroutine.
        /// </summary>
        IEnumerator OfflineExecute(IEnumerator action, bool offload);

        void Stop(IEnumerator action, string key);
    }
}
