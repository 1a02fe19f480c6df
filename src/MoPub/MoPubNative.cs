using Commons.Utils;
using MoPub.Android;
using UnityEngine;

namespace MoPub
{
	/// <summary>
	/// Loads one native ad at a time through the platform plugin, whose answer comes back through
	/// MoPubEventManager. Where no plugin runs (off Android) a load ends in an error at once.
	/// </summary>
	public class MoPubNative
	{
		private IMoPubNativeAdapter adapter;
		private AsyncResult<MoPubNativeData> pending;

		public MoPubNative()
		{
			adapter = new MoPubNativeAndroid();
			MoPubEventManager.NativeAdLoaded += OnNativeAdLoaded;
			MoPubEventManager.NativeAdFailed += OnNativeAdFailed;
		}

		public AsyncResult<MoPubNativeData> Load(string adUnitId)
		{
			AsyncResult<MoPubNativeData> result = new AsyncResult<MoPubNativeData>();
			if (Application.platform != RuntimePlatform.Android)
			{
				result.SetError("MoPub native ads need the Android plugin");
				return result;
			}
			if (pending != null)
			{
				pending.SetError("Another native ad load started");
			}
			pending = result;
			adapter.Load(adUnitId);
			return result;
		}

		public void TrackImpression(MoPubNativeData data)
		{
			foreach (string url in data.ImpressionTrackers)
			{
				Track(url);
			}
		}

		public void TrackClick(MoPubNativeData data)
		{
			Track(data.ClickTracker);
		}

		private void Track(string url)
		{
			// Fire and forget: the ad network only counts the request.
			if (!string.IsNullOrEmpty(url))
			{
				new WWW(url);
			}
		}

		private void OnNativeAdLoaded(MoPubNativeData data)
		{
			if (pending != null)
			{
				pending.FillData(data);
				pending = null;
			}
		}

		private void OnNativeAdFailed(string error)
		{
			if (pending != null)
			{
				pending.SetError(error);
				pending = null;
			}
		}
	}
}
