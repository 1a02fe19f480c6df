using System;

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
		/// Compares calendar dates only, ignoring the time of day.
		/// </summary>
		public static bool IsSameDay(DateTime a, DateTime b)
		{
			return a.Date == b.Date;
		}

		/// <summary>
		/// epochMillis counts milliseconds since ReferenceDate, as the server sends them.
		/// </summary>
		public static DateTime GetDateTime(long epochMillis)
		{
			return ReferenceDate.AddMilliseconds(epochMillis);
		}
	}
}
