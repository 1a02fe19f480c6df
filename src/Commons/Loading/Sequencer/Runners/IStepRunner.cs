/*
 * Starts a step, given a Completion object.
 */
namespace Commons.Loading.Sequencer.Runners {
	public interface IStepRunner {
		void Start(Completion completion);
	}
}
