using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;

namespace Commons.Models.Definitions
{
	/// <summary>
	/// One sound of the sound settings. Repeat, Delay and FadeTime are null when the settings leave
	/// them out; Volume is 1 unless given.
	/// </summary>
	public class SoundDefinition
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public int? Repeat { get; set; }
		public float? Delay { get; set; }
		public float? FadeTime { get; set; }
		public float Volume { get; set; }

		public SoundDefinition()
		{
			Volume = 1f;
		}

		/// <summary>
		/// Reads every "sound" element of the settings, at any group depth (the attributes of
		/// SoundDto: name, id, repeat, fadeTime, delay, volume).
		/// </summary>
		public static List<SoundDefinition> Parse(string xml)
		{
			List<SoundDefinition> result = new List<SoundDefinition>();

			foreach (XElement e in XDocument.Parse(xml).Descendants())
			{
				if (e.Name.LocalName != "sound")
				{
					continue;
				}

				result.Add(new SoundDefinition {
					Id = int.Parse((string) e.Attribute("id")),
					Name = (string) e.Attribute("name"),
					Repeat = (int?) e.Attribute("repeat"),
					FadeTime = Number(e, "fadeTime"),
					Delay = Number(e, "delay"),
					Volume = Number(e, "volume") ?? 1f
				});
			}

			return result;
		}

		private static float? Number(XElement e, string attribute)
		{
			string value = (string) e.Attribute(attribute);
			return value == null ? (float?) null : float.Parse(value, CultureInfo.InvariantCulture);
		}
	}
}
