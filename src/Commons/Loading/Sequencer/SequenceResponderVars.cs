namespace Commons.Loading.Sequencer
{
	/// <summary>
	/// Used when the callback is neither null nor an ISequenceResponder.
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
		}
		
		public void SequenceComplete (object src)
		{
		}
		
		public void SequenceStepComplete (object src, string name, int result)
		{
		}
		
		public void SequenceHalt (object src)
		{
		}
	}
}
