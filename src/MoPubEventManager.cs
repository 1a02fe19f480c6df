/*
 * Turns native-ad load and failure callbacks into static events: load JSON is parsed into
 * MoPubNativeData, while failure text passes through unchanged.
 */
using System;
using MoPub;

public class MoPubEventManager : UnityEngine.MonoBehaviour
{
    public static event Action<MoPubNativeData> NativeAdLoaded;
    public static event Action<string> NativeAdFailed;

    public void onNativeLoad(string jsonStr)
    {
        // Turns escaped slashes into plain ones before the text is logged and parsed.
        jsonStr = jsonStr.Replace("\\/", "/");
        UnityEngine.Debug.LogFormat("MoPubEventManager.onNativeLoad-> jsonStr: {0}", jsonStr);

        var json = Commons.Utils.JSONObject.Parse(jsonStr);
        var data = new MoPubNativeData(json);

        if (NativeAdLoaded != null)
            NativeAdLoaded(data);
    }

    public void onNativeFail(string error)
    {
        if (NativeAdFailed != null)
            NativeAdFailed(error);
    }
}
