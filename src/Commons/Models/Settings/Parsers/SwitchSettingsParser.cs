using System.Collections;
using Commons.Models.Settings.Dtos.Switches;
using Commons.Models.Settings.Mappers;
using Commons.Models.Switches.Definitions;
using Commons.Parser;

namespace Commons.Models.Settings.Parsers
{
	/// <summary>
	/// Reads the switches file (Data/switches) into SwitchSettings, one switch per step.
	/// </summary>
	public class SwitchSettingsParser : BaseXmlParser<SwitchConfigDto>, ISettingsParser
	{
		public const string Path = "Data/switches";

		private SwitchConfigDto config;

		public int NumObjects { get; private set; }

		public int TotalObjects { get; private set; }

		public void Load()
		{
			LoadFromResources(Path);
			config = Deserialize();
			textReader.Close();
			TotalObjects = config.Switches == null ? 0 : config.Switches.Count;
		}

		/// <summary>
		/// The settings are added to the model once every switch is read.
		/// </summary>
		public IEnumerator Parse(ParserContext context, ISettingsModel settingsModel)
		{
			SwitchSettings settings = new SwitchSettings();
			LockMapper lockMapper = new LockMapper(context);
			for (NumObjects = 0; NumObjects < TotalObjects; )
			{
				SwitchDto dto = config.Switches[NumObjects];
				settings.Add(new SwitchDefinition(dto.Name, dto.Enabled, lockMapper.Map(dto.Lock)));
				NumObjects++;
				yield return null;
			}
			settingsModel.AddSetting(settings);
		}
	}
}
