using System;
using Commons.Utils;

namespace Commons.Models.Timers
{
	/// <summary>
	/// A named deadline. TimerManager checks IsCompleted each frame and calls OnComplete once,
	/// which raises Completed with isLate as wasPaused. Dispose drops every handler.
	/// </summary>
	public class Timer : IDisposable
	{
		public Timer(string id, DateTime end)
		{
			Id = id;
			End = end;
		}

		public event TimerHandler Completed;

		public string Id { get; private set; }

		/// <summary>
		/// UTC, compared with DateTimeHelper.Current().
		/// </summary>
		public DateTime End { get; private set; }

		public bool IsCompleted()
		{
			return DateTimeHelper.Current() >= End;
		}

		/// <summary>
		/// isLate is true when the end passed while the application was paused.
		/// </summary>
		public void OnComplete(bool isLate)
		{
			if (Completed != null)
			{
				Completed(this, isLate);
			}
		}

		public void Dispose()
		{
			Completed = null;
		}
	}
}
