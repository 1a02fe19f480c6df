/*
 * Wraps a Sequence.Step delegate as a runner; Start calls it once with the completion, then drops
 * it.
 */
namespace Commons.Loading.Sequencer.Runners
{
	public class FunctionStepRunner : IStepRunner
	{
		private Sequence.Step func;
		
		public FunctionStepRunner (Sequence.Step func)
		{
			this.func = func;
		}
		
		public void Start (Completion completion)
		{
			func (completion);
			func = null;
		}
	}
}
