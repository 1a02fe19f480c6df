using System;

namespace Commons.Models.Locks
{
	/// <summary>
	/// Open from From (inclusive) until To (exclusive), in UTC; a missing bound is open-ended.
	/// </summary>
	public class DateUnlockCondition : IUnlockCondition
	{
		public DateUnlockCondition(DateTime? from, DateTime? to)
		{
			From = from;
			To = to;
		}

		public string Type
		{
			get { return "date"; }
		}

		public DateTime? From { get; private set; }

		public DateTime? To { get; private set; }
	}
}
