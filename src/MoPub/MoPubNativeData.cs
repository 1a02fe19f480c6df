using System.Collections.Generic;
using Commons.Utils;
using UnityEngine;

namespace MoPub
{
	/// <summary>
	/// One native ad as the plugin reports it: texts, image and link, and the URLs that count its
	/// impression and click. The image texture is set once it has downloaded.
	/// </summary>
	public class MoPubNativeData
	{
		public MoPubNativeData(JSONObject json)
		{
			Title = json.GetString("title");
			Text = json.GetString("text");
			MainImage = json.GetString("mainimage");
			CallToAction = json.GetString("ctatext");
			ClickDestinationUrl = json.GetString("clk");
			ImpressionTrackers = new List<string>();
			JSONArray trackers = json.GetArray("imptracker");
			if (trackers != null)
			{
				foreach (JSONValue tracker in trackers)
				{
					ImpressionTrackers.Add(tracker.Str);
				}
			}
			ClickTracker = json.GetString("clktracker");
		}

		public string Title { get; private set; }
		public string Text { get; private set; }
		public string MainImage { get; private set; }
		public string CallToAction { get; private set; }
		public string ClickDestinationUrl { get; private set; }
		public List<string> ImpressionTrackers { get; private set; }
		public string ClickTracker { get; private set; }
		public Texture MainImageTex { get; set; }

		public override string ToString()
		{
			return string.Format("[MoPubNativeData: Title={0}, MainImage={1}, ClickDestinationUrl={2}]", Title, MainImage, ClickDestinationUrl);
		}
	}
}
