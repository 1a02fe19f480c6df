using System;
using Commons.Locale;

namespace Commons.Utils
{
	/// <summary>
	/// Times are UTC. ReferenceDate, the Unix epoch, doubles as the "no date" marker.
	/// </summary>
	public static class DateTimeHelper
	{
		public static readonly DateTime ReferenceDate = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		public static DateTime Current()
		{
			return DateTime.UtcNow;
		}

		/// <summary>
		/// epochMillis counts milliseconds since ReferenceDate, as the server sends them.
		/// </summary>
		public static DateTime GetDateTime(long epochMillis)
		{
			return ReferenceDate.AddMilliseconds(epochMillis);
		}

		private static readonly string[] TimeUnits = { "d", "h", "m", "s" };

		/// <summary>
		/// A countdown as its two largest units, e.g. 3725 s gives "1h 2m" and 45.2 s gives "46s"
		/// (seconds round up). Each unit's format is the text "time.d", "time.h", "time.m" or
		/// "time.s" ("{0}h"); a unit with no text shows the number and the letter.
		/// </summary>
		public static string FromSeconds(float seconds, I18n i18n)
		{
			long s = (long) Math.Ceiling(Math.Max(0f, seconds));
			long[] parts = { s / 86400, s / 3600 % 24, s / 60 % 60, s % 60 };
			int first = Math.Max(0, Array.FindIndex(parts, p => p > 0));
			first = parts[first] > 0 ? first : 3;
			string text = TimeUnit(parts[first], first, i18n);
			return first < 3 && parts[first + 1] > 0 ? text + " " + TimeUnit(parts[first + 1], first + 1, i18n) : text;
		}

		private static string TimeUnit(long value, int unit, I18n i18n)
		{
			string key = "time." + TimeUnits[unit];
			string format = i18n[key];
			return string.Format(format == key ? "{0}" + TimeUnits[unit] : format, value);
		}
	}
}
