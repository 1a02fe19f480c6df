// Stand-in for the AdColony Unity SDK (v2 static API with V4VC reward videos): no video is available
// unless a test armed one for a configured zone; showing an armed video raises started, finished and
// the reward result once (on the next frame, as the SDK's messages arrive), then the zone has no video again.
using System;
using System.Collections.Generic;
using System.Linq;

public static class AdColony
{
	public static Action OnVideoStarted;
	public static Action<bool> OnVideoFinished;
	public static Action<bool, string, int> OnV4VCResult;
	public static Action<bool, string> OnAdAvailabilityChange;

	private class Video
	{
		public string Name;
		public int Amount;
	}

	private static string customId;
	private static string[] zones = new string[0];
	private static readonly Dictionary<string, Video> armed = new Dictionary<string, Video>();

	public static void Configure(string appVersion, string appId, params string[] zoneIds)
	{
		zones = zoneIds ?? new string[0];
	}

	public static void SetCustomID(string id)
	{
		customId = id;
	}

	public static string GetCustomID()
	{
		return customId;
	}

	/// <summary>"invalid" for a zone not configured, "active" with an armed video, else "off".</summary>
	public static string StatusForZone(string zone)
	{
		if(!zones.Contains(zone))
		{
			return "invalid";
		}
		return armed.ContainsKey(zone) ? "active" : "off";
	}

	public static bool IsV4VCAvailable(string zone)
	{
		return StatusForZone(zone) == "active";
	}

	public static int GetV4VCAmount(string zone)
	{
		Video video;
		return armed.TryGetValue(zone, out video) ? video.Amount : 0;
	}

	public static string GetV4VCName(string zone)
	{
		Video video;
		return armed.TryGetValue(zone, out video) ? video.Name : string.Empty;
	}

	public static bool ShowV4VC(bool popupResult, string zone)
	{
		if(!IsV4VCAvailable(zone))
		{
			return false;
		}
		Video video = armed[zone];
		armed.Remove(zone);
		Host.Post(() =>
		{
			if(OnVideoStarted != null) OnVideoStarted();
			if(OnVideoFinished != null) OnVideoFinished(true);
			if(OnV4VCResult != null) OnV4VCResult(true, video.Name, video.Amount);
			if(OnAdAvailabilityChange != null) OnAdAvailabilityChange(false, zone);
		});
		return true;
	}

	/// <summary>Test only: one reward video ready in the zone (it must also be configured), paying amount of rewardName.</summary>
	public static void ArmVideo(string zone, string rewardName, int amount)
	{
		armed[zone] = new Video { Name = rewardName, Amount = amount };
		if(zones.Contains(zone) && OnAdAvailabilityChange != null) OnAdAvailabilityChange(true, zone);
	}

	/// <summary>Test only: nothing configured, armed or subscribed.</summary>
	public static void ResetStandIn()
	{
		OnVideoStarted = null;
		OnVideoFinished = null;
		OnV4VCResult = null;
		OnAdAvailabilityChange = null;
		customId = null;
		zones = new string[0];
		armed.Clear();
	}

	private class Host : UnityEngine.MonoBehaviour
	{
		private static Host host;
		private static readonly Queue<Action> answers = new Queue<Action>();

		public static void Post(Action answer)
		{
			if(host == null)
			{
				var go = new UnityEngine.GameObject("AdColony");
				DontDestroyOnLoad(go);
				host = go.AddComponent<Host>();
			}
			answers.Enqueue(answer);
		}

		void Update()
		{
			for(int n = answers.Count; n > 0; n--) answers.Dequeue()();
		}
	}
}
