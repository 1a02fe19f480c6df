using System.Collections;

namespace Commons.Models.Settings.Parsers
{
	/// <summary>
	/// The settings loading step of the start: runs every settings parser into SettingsModel.
	/// All files are loaded before any is parsed, so TotalObjects is known before progress is
	/// reported. Locks with an id from every file end in LockSettings.
	/// </summary>
	public class SettingsParser
	{
		public int NumObjects { get; private set; }

		public int TotalObjects { get; private set; }

		public IEnumerator Parse()
		{
			ISettingsParser[] parsers = {
				new SwitchSettingsParser(),
				new ItemSettingsParser(),
			};
			foreach (ISettingsParser parser in parsers)
			{
				parser.Load();
				TotalObjects += parser.TotalObjects;
				yield return null;
			}
			ParserContext context = new ParserContext();
			foreach (ISettingsParser parser in parsers)
			{
				int initialNum = NumObjects;
				IEnumerator enumerator = parser.Parse(context, SettingsModel.Instance);
				while (enumerator.MoveNext())
				{
					NumObjects = initialNum + parser.NumObjects;
					yield return enumerator.Current;
				}
			}
			SettingsModel.Instance.AddSetting(new LockSettings(context.Locks));
		}
	}
}
