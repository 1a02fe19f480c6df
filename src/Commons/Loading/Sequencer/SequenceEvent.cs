/*
 * Event arguments naming a step and its result; STEP and HALT are the notice keys the dictionary
 * responder looks up. Clone builds a new instance with the same type, flags, step and result.
 */
using System;
using Commons.Loading.Sequencer;

namespace Commons.Loading.Sequencer
{
	public class SequenceEvent : EventArgs
	{
		public const string STEP = "step";
		public const string HALT = "halt";
		
		public string step;
		public int result;
		public readonly string type;
		public readonly bool bubbles;
		public readonly bool cancelable;
		
		public SequenceEvent (string type, bool bubbles, bool cancelable)
		{
			this.type = type;
			this.bubbles = bubbles;
			this.cancelable = cancelable;
		}
		
		public EventArgs Clone ()
		{
			SequenceEvent clone = new SequenceEvent (type, bubbles, cancelable);
			clone.step = step;
			clone.result = result;
			return clone;
		}
	}
}
