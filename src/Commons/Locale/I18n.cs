using System.Collections.Generic;
using Commons.Resource;

namespace Commons.Locale
{
	/// <summary>
	/// Texts of the player's language, read from the text resource named by the language id
	/// ("en", "es", ...) with one key=value per line. The i18n download puts newer files in front
	/// of the shipped ones. The file is read again when the language changes; a key with no text
	/// gives the key itself.
	/// </summary>
	public class I18n
	{
		private Dictionary<string, string> texts;
		private LangEnum language;

		public string this[string key]
		{
			get
			{
				if (texts == null || language != Lang.CurrentLanguage)
				{
					Load(Lang.CurrentLanguage);
				}
				string text;
				return texts.TryGetValue(key, out text) ? text : key;
			}
		}

		private void Load(LangEnum lang)
		{
			language = lang;
			texts = new Dictionary<string, string>();
			string content = ResourceLoader.LoadText(lang.GetId());
			if (content == null)
			{
				return;
			}
			foreach (string line in content.Split('\n'))
			{
				int at = line.IndexOf('=');
				if (at > 0)
				{
					texts[line.Substring(0, at).Trim()] = line.Substring(at + 1).Trim();
				}
			}
		}
	}
}
