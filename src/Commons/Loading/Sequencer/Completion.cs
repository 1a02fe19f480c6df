/*
 * Tracks the outcome of one runner call within a SequenceStep. The step creates one per runner;
 * the runner either returns at once or marks it pending and later calls Complete, Skip or Halt.
 * Whichever of those three runs first wins: it reports to the step, drops the step reference and
 * runs the scheduled cleanup actions. Hold and ProceedOnEvent keep objects referenced until then.
 */
using System.Collections.Generic;

namespace Commons.Loading.Sequencer
{
	public class Completion
	{
				protected SequenceStep _container;
				protected List<object> _cleanup;
				protected Dictionary<object,object> _hold = new Dictionary<object, object>();
				protected bool _completed;
				protected bool _pending;
				protected bool _skipped;
				protected bool _halted;

				public Completion (SequenceStep container)
				{
						_container = container;
				}

				public bool completed {
						get { return _completed; }
				}

				public bool pending {
						get { return _pending; }
				}

				public bool skipped {
						get { return _skipped; }
				}

				public bool halted {
						get { return _halted; }
				}

				public string name {
						get { return _container.name; }
				}

				/// <summary>
				/// Only src is used here: it is kept in the hold table and the completion is marked
				/// pending, so the step waits for an explicit Complete, Skip or Halt.
				/// </summary>
				public void ProceedOnEvent (object src, string type, bool useCapture=false, int priority=0, bool useWeakReference=false)
				{
						_pending = true;
						_hold [src] = true; // To hold a reference so it is not garbage-collected
				}

				public void Complete ()
				{
						if (!_completed && !_skipped && !_halted) {
								_pending = false;
								_completed = true;
								_container.SequenceComplete (this);
								_container = null;
								Cleanup ();
						}
				}

				public void Skip ()
				{
						if (!_completed && !_skipped && !_halted) {
								_pending = false;
								_skipped = true;
								// Skip also goes through SequenceComplete; the step reads skipped
								// and ends itself with STATUS_SKIPPED instead of running its next
								// runner.
								_container.SequenceComplete (this);
								_container = null;
								Cleanup ();
						}
				}

				public void Halt ()
				{
						if (!_completed && !_skipped && !_halted) {
								_pending = false;
								_halted = true;
								_container.SequenceHalt (this);
								_container = null;
								Cleanup ();
						}
				}

				public void MarkAsPending ()
				{
						_pending = true;
				}

				public void Trigger (List<string> args)
				{
						_container.seq.TriggerWithArgs (args);
				}

				public void Unlock (List<string> args)
				{
						_container.seq.UnlockWithArgs (args);
				}

				/// <summary>
				/// The step calls this right after the runner's Start returns, so a runner that
				/// never marks pending finishes synchronously.
				/// </summary>
				public void CompleteIfNotPending ()
				{
						if (!_completed && !_skipped && !_halted && !_pending) {
								Complete ();
						}
				}

				/// <summary>
				/// func (a System.Action) runs once the completion is finished.
				/// </summary>
				public void SchedCleanup (object func)
				{
						_cleanup = _cleanup == null ? new List<object> () : _cleanup;
						_cleanup.Add (func);
				}

				public void Hold (string key, object data)
				{
						_hold [key] = data;
				}

				protected void Cleanup ()
				{
						if (_cleanup == null) {
								return;
						}
						foreach (object func in _cleanup) {
								((System.Action) func) ();
						}
						_hold = null;
				}
		}
}
