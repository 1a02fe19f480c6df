using System;
using Commons.Loading.Sequencer;

namespace Commons.Loading.Sequencer
{
	public class SequenceEvent : EventArgs
	{
		/// <summary>
		/// Type strings for step-finished and halt events.
		/// </summary>
		public const string STEP = "step";
		public const string HALT = "halt";
		
		public string step;
		public int result;
		
		public SequenceEvent (string type, bool bubbles, bool cancelable)
		{
		}
		
		public EventArgs Clone ()
		{
			return null;
		}
	}
}
