using System;
using Commons.Models.Stats;

namespace Commons.Events
{
	/// <summary>
	/// A stat's value before and after a change, both with pending changes included.
	/// </summary>
	public class StatChangeEventArgs : EventArgs
	{
		public StatChangeEventArgs(IStatUnit unit, int oldValue, int newValue)
		{
			Unit = unit;
			OldValue = oldValue;
			NewValue = newValue;
		}

		public IStatUnit Unit { get; private set; }
		public int OldValue { get; private set; }
		public int NewValue { get; private set; }
	}
}
