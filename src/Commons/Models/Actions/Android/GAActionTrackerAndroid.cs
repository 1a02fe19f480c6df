/*
 * Forwards analytics events, screen views, exceptions, timings, transactions and custom dimensions
 * to static methods of a Java helper class. Each Send method logs its arguments and then calls
 * CallNative. Each is a coroutine whose work runs on its first step. The overloads that take a
 * data object unpack its fields into the primitive overloads. The constructor attaches the thread
 * to JNI before it loads the class.
 */
using System.Collections;
using System.Collections.Generic;
using Commons.Models.Actions.Definitions;
using UnityEngine;

namespace Commons.Models.Actions.Android {
    public class GAActionTrackerAndroid : System.IDisposable, IGAActionTracker {

        AndroidJavaClass gaTracker;

        public GAActionTrackerAndroid() {
            Debug.Log("GAActionTrackerAndroid Initialize()");

            var attacheResult = AndroidJNI.AttachCurrentThread();
            if (attacheResult != 0) 
            {
                Debug.LogErrorFormat("GAActionTrackerAndroid, AndroidJNI attach error: {0}", attacheResult);
                return;
            }

            gaTracker = new AndroidJavaClass("com.calnorex.commons.GoogleAnalyticsTracker");
        }

        /// <summary>
        /// Off Android this returns before touching the class, so only the log lines appear.
        /// </summary>
        void CallNative(string method, params object[] args) {
            if(Application.platform != RuntimePlatform.Android) {
                return;
            }

            gaTracker.CallStatic(method, args);
        }

        /// <summary>
        /// Returning the inner enumerator, rather than yielding, hands the caller that coroutine
        /// directly. Its log and native call then run on its first MoveNext.
        /// </summary>
        public IEnumerator SendEvent(GAEventData data) {
            return this.SendEvent(data.Category, data.Action, data.Label, data.Value);
        }

        public IEnumerator SendEvent(string category, string action, string label, long optValue) {
            Debug.LogFormat("GA SendEvent {0} action={1} label={2} value={3}", category, action, label, optValue);

            CallNative("sendEvent", category, action, label, optValue);
         
            yield break;
        }

        public IEnumerator SendView(string name) {
            Debug.LogFormat("GA SendView {0}", name);

            CallNative("sendView", name);

            yield break;
        }

        public IEnumerator SendException(string message, bool fatal = false) {
            Debug.LogFormat("GA SendException. FATAL ={0} DESC = {1}", fatal, message);

            CallNative("sendException", message, fatal);

            yield break;
        }

        public IEnumerator SendTiming(GAEventData data) {
            // Fields are remapped here: Value becomes the interval in milliseconds and Action
            // becomes the timing name.
            return this.SendTiming(data.Category, data.Value, data.Action, data.Label);
        }

        public IEnumerator SendTiming(string category, long intervalInMilliseconds, string name, string label) {
            Debug.LogFormat("GA SendTiming {0} = {1} ms. Name: {2} Label: {3}", category, intervalInMilliseconds, name, label);

            CallNative("sendTiming", category, intervalInMilliseconds, name, label);

            yield break;
        }

        public IEnumerator SendTransaction(GATransactionData data) {
            return this.SendTransaction(data.TransactionId, data.Affiliation, data.ProductId, data.ProductName, data.ProductPrice, data.ProductCurrency, data.ProductCategory);
        }

        public IEnumerator SendTransaction(string transactionId, string affiliation, string productId, string productName, long productPrice, string productCurrency, string productCategory) {
            // The log lists category before price. The native call receives price and currency
            // before category.
            Debug.LogFormat("GA sendTransaction Tx={0} Affiliation={1} Id={2} Name={3} Category={4} Price={5} {6}]", transactionId, affiliation, productId, productName, productCategory, productPrice, productCurrency);

            CallNative("sendTransaction", transactionId, affiliation, productId, productName, productPrice, productCurrency, productCategory);
         
            yield break;
        }

        /// <summary>
        /// This is not a coroutine, so the native call happens as soon as the method is invoked.
        /// </summary>
        public void SetCustomDimension(int idx, string value) {
            Debug.LogFormat("GA SetCustomDimension: {0} VALUE={1}", idx, value);

            CallNative("setCustomDimension", idx, value);
        }

        /// <summary>
        /// Releases the Java class reference once. Later calls find null and do nothing.
        /// </summary>
        public void Dispose() {
            if(gaTracker != null) {
                gaTracker.Dispose();
                gaTracker = null;
            }
        }
    }
}
