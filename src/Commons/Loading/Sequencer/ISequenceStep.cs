/*
 * Fluent builder for a sequencer step: each method returns ISequenceStep, so requirements,
 * appended steps, triggers, unlocks and timeouts can be chained in one expression.
 */
using System.Collections.Generic;

namespace Commons.Loading.Sequencer {
	public interface ISequenceStep {
		ISequenceStep Detach();
		ISequenceStep Requires(params object[] args);
		ISequenceStep Append(string name, params object[] args);
		ISequenceStep Triggers(List<string> args);
		ISequenceStep TimeoutTriggers(int time, List<string> args);
		ISequenceStep Timeout(int time, params object[] args);
		ISequenceStep Unlocks(List<string> args);
		ISequenceStep TimeoutUnlocks(int time, List<string> args);
	}
}
