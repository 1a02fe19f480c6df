using Commons.Preferences;
using UnityEngine;

namespace Commons.Locale
{
	/// <summary>
	/// Language ids as stored in the preferences: "none" for UNDEFINED, otherwise a two letter
	/// code ("es", "en", ...), with "zh-CN" and "zh-TW" for the two Chinese scripts.
	/// </summary>
	public static class Lang
	{
		// One id per LangEnum value, in the enum's order.
		private static readonly string[] ids =
		{
			"none", "es", "pt", "en", "de", "fr", "it", "ja", "ko", "ar", "tr", "ru", "zh-CN", "zh-TW"
		};

		/// <summary>
		/// The player's language: the chosen one, or else the system's.
		/// </summary>
		public static LangEnum CurrentLanguage
		{
			get { return GamePrefs.Language; }
		}

		/// <summary>
		/// Case-insensitive; null, "none" and unknown ids give UNDEFINED.
		/// </summary>
		public static LangEnum GetLangById(string id)
		{
			for (int i = 1; i < ids.Length; i++)
			{
				if (string.Equals(ids[i], id, System.StringComparison.OrdinalIgnoreCase))
				{
					return (LangEnum) i;
				}
			}
			return LangEnum.UNDEFINED;
		}

		/// <summary>
		/// Maps Application.systemLanguage by its name; a language the game has no text for gives
		/// ENGLISH.
		/// </summary>
		public static LangEnum GetLanguageBySystemLanguage()
		{
			switch (Application.systemLanguage.ToString())
			{
				case "Spanish":
					return LangEnum.SPANISH;
				case "Portuguese":
					return LangEnum.PORTUGUESE;
				case "German":
					return LangEnum.DEUTSCH;
				case "French":
					return LangEnum.FRENCH;
				case "Italian":
					return LangEnum.ITALIAN;
				case "Japanese":
					return LangEnum.JAPANESE;
				case "Korean":
					return LangEnum.KOREAN;
				case "Arabic":
					return LangEnum.ARABIC;
				case "Turkish":
					return LangEnum.TURKISH;
				case "Russian":
					return LangEnum.RUSSIAN;
				case "Chinese":
				case "ChineseSimplified":
					return LangEnum.CHINESE_SIMPLIFIED;
				case "ChineseTraditional":
					return LangEnum.CHINESE_TRADITIONAL;
				default:
					return LangEnum.ENGLISH;
			}
		}

		public static string GetId(this LangEnum lang)
		{
			return ids[(int) lang];
		}
	}
}
