/*
 * Turns loose step arguments into runners: runners pass through and Sequence.Step delegates are
 * wrapped. Anything else is logged and becomes null, which GetList keeps in place, so the result
 * has one entry per input.
 */
using System.Collections.Generic;
using Commons.Loading.Sequencer;
using Commons.Loading.Sequencer.Runners;

namespace Commons.Loading.Sequencer.Runners
{
	public class StepRunnerFactory
	{
		public StepRunnerFactory ()
		{
		}
		
		public static IStepRunner GetItem (object item)
		{
			if (item is IStepRunner){
				return item as IStepRunner;
			}
			if (item is Sequence.Step){
				return new FunctionStepRunner (item as Sequence.Step);
			}
			
			Debug.LogError ("Cannot create IStepRunner");
			return null;
		}
		
		public static List<IStepRunner> GetList (object[] list)
		{
			List<IStepRunner> result = new List<IStepRunner> ();
			foreach(object item in list){
				result.Add(GetItem (item));
			}
			return result;
		}
	}
}
