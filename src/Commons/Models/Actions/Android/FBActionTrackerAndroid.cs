/*
 * Sends Facebook app events and purchases on Android through JNI. The constructor gets the current
 * Unity activity and creates a native logger. If the platform is not Android or the thread attach
 * fails, the logger stays null and each Send call ends at once. SendEvent and SendTransaction are
 * coroutines whose native call runs on their first step. Dispose flushes the logger and then
 * releases it.
 */
using System.Collections;
using UnityEngine;
using Commons.Models.Actions.Definitions;

namespace Commons.Models.Actions.Android {
	
	public class FBActionTrackerAndroid : System.IDisposable, IFBActionTracker {

		AndroidJavaObject obj_tracker;

		public FBActionTrackerAndroid() {
			Init();
		}

		private void Init() {
			if(Application.platform != RuntimePlatform.Android) {
				Debug.Log("FBActionTrackerAndroid: Ignoring because it is not Android platform");
				return;
			}

			var attachResult = AndroidJNI.AttachCurrentThread();
			if (attachResult != 0) {
				Debug.LogErrorFormat("FBActionTrackerAndroid: AndroidJNI attach error: {0}", attachResult);
				return;
			}

			using (var cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (var obj_activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			using (var cls_FBLogger = new AndroidJavaClass("com.facebook.AppEventsLogger"))
			{
				obj_tracker = cls_FBLogger.CallStatic<AndroidJavaObject>("newLogger", obj_activity);
			}
		}

		public IEnumerator SendEvent(FBEventData data) {
			if(obj_tracker == null) {
				yield break;
			}

			// When parameters are present, each pair is copied as a string into a Bundle, which is
			// released right after logEvent.
			if(data.Parameters != null) {
				using(var obj_bundle = new AndroidJavaObject("android.os.Bundle")) {
					foreach(var kv in data.Parameters) {
						obj_bundle.Call("putString", kv.Key, kv.Value);
					}
					obj_tracker.Call("logEvent", data.Name, data.Value, obj_bundle);	
				}
			} else {
                obj_tracker.Call("logEvent", data.Name, data.Value);
			}	

			yield break;
		}

		public IEnumerator SendTransaction(FBTransactionData data) {
			if(obj_tracker == null) {
				yield break;
			}

			// Errors thrown by the Java-side calls, such as the currency lookup, are logged here
			// instead of escaping the coroutine.
			try {
				using(var obj_amount = new AndroidJavaObject("java.math.BigDecimal", data.ProductPrice))
				using(var cls_Currency = new AndroidJavaClass("java.util.Currency"))
				using(var obj_currency = cls_Currency.CallStatic<AndroidJavaObject>("getInstance", data.ProductCurrency)) {
					obj_tracker.Call("logPurchase", obj_amount, obj_currency);
				}
			} catch(System.Exception e) {
				Debug.LogErrorFormat("FBActionTrackerAndroid: Error SendTransaction: {0}", e.Message);
			}

			yield break;
		}

		public void Dispose() 
		{
			// The null check, plus resetting the field afterwards, makes a second Dispose do
			// nothing.
			if (obj_tracker != null) 
			{
				obj_tracker.Call("flush");
				obj_tracker.Dispose();
				obj_tracker = null;
			}
		}

	}
}
