/*
 * Supported languages; UNDEFINED is the first member and so the default value 0.
 */
namespace Commons.Locale {
	public enum LangEnum {
		UNDEFINED,
		SPANISH,
		PORTUGUESE,
		ENGLISH,
		DEUTSCH,
		FRENCH,
		ITALIAN,
		JAPANESE,
		KOREAN,
		ARABIC,
		TURKISH,
		RUSSIAN,
		CHINESE_SIMPLIFIED,
		CHINESE_TRADITIONAL
	}
}
