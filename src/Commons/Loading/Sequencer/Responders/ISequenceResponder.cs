/*
 * Receives sequence halt, completion, and per-step completion with an int result.
 */
namespace Commons.Loading.Sequencer.Responders {
	public interface ISequenceResponder {
		void SequenceHalt(object src);
		void SequenceComplete(object src);
		void SequenceStepComplete(object src, string name, int result);
	}
}
