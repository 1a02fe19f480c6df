using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using Commons.Models.Settings.Dtos.Sounds;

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
		/// Reads every sound of the settings (SoundConfigDto), at any group depth.
		/// </summary>
		public static List<SoundDefinition> Parse(string xml)
		{
			List<SoundDefinition> result = new List<SoundDefinition>();
			SoundConfigDto config = (SoundConfigDto) new XmlSerializer(typeof(SoundConfigDto)).Deserialize(new StringReader(xml));
			AddSounds(config.SoundsGroup, result);
			return result;
		}

		private static void AddSounds(List<SoundsGroupDto> groups, List<SoundDefinition> result)
		{
			if (groups == null)
			{
				return;
			}

			foreach (SoundsGroupDto group in groups)
			{
				foreach (SoundDto dto in group.Sound ?? new List<SoundDto>())
				{
					result.Add(new SoundDefinition {
						Id = dto.Id,
						Name = dto.Name,
						Repeat = dto.Repeat,
						FadeTime = dto.FadeTime,
						Delay = dto.Delay == null ? (float?) null : float.Parse(dto.Delay, CultureInfo.InvariantCulture),
						Volume = dto.Volume ?? 1f
					});
				}
				AddSounds(group.SoundsGroup, result);
			}
		}
	}
}
