/*
 * Default responder when Sequence.Start gets a null callback: it raises completeEvent with empty
 * arguments when the sequence completes, and ignores step and halt notices.
 */
using System;
using Commons.Loading.Sequencer;
using Commons.Loading.Sequencer.Responders;

namespace Commons.Loading.Sequencer.Responders
{
	public class SequenceResponderEvents : ISequenceResponder
	{
			private Sequence sequence;
			public event EventHandler completeEvent;

			public SequenceResponderEvents (Sequence sequence)
			{
					this.sequence = sequence;
			}

			public void SequenceComplete (object source)
			{
					if (completeEvent != null) {
							completeEvent (this, EventArgs.Empty);
					}
			}

			public void SequenceStepComplete (object src, string name, int result)
			{
			}

			public void SequenceHalt (object src)
			{
			}
	}
}
