using System;
using System.Collections;

namespace Commons.Loading.Sequencer
{
	/// <summary>
	/// Used when the callback is neither null nor an ISequenceResponder. The callback is then a
	/// dictionary of delegates by notice: "complete" (src), SequenceEvent.STEP (src, name, result)
	/// and SequenceEvent.HALT (src); a notice with no delegate is ignored.
	/// </summary>
	public class SequenceResponderVars : Responders.ISequenceResponder
	{
		private object _vars;
		
		public SequenceResponderVars (object vars)
		{
			_vars = vars;
		}
		
		protected void callBack (string name, params object[] args)
		{
			IDictionary vars = _vars as IDictionary;
			Delegate func = vars != null && vars.Contains (name) ? vars [name] as Delegate : null;
			if (func != null) {
				func.DynamicInvoke (args);
			}
		}
		
		public void SequenceComplete (object src)
		{
			callBack ("complete", src);
		}
		
		public void SequenceStepComplete (object src, string name, int result)
		{
			callBack (SequenceEvent.STEP, src, name, result);
		}
		
		public void SequenceHalt (object src)
		{
			callBack (SequenceEvent.HALT, src);
		}
	}
}
