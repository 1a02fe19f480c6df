/*
 * Runs a set of named steps in dependency order. Start resolves the callback into a responder and
 * starts every step whose required steps are completed or unlocked; each step then runs its
 * runners on scheduled timer ticks. A finished step reports through SequenceStepComplete, which
 * notifies the responder and schedules another pass, so newly unblocked steps start on a later
 * tick. When a pass finds nothing to start, the overall state of all steps decides whether the
 * responder hears complete, halt or nothing yet. Steps can also be started or unblocked by name
 * through Trigger and Unlock.
 */
using System.Collections.Generic;
using Commons.Loading.Sequencer.Responders;
using Commons.Loading.Sequencer.Runners;
using Commons.Models.Timers;
using Commons.Services.Timers;
using Commons.Utils;

namespace Commons.Loading.Sequencer
{
    public class Sequence
    {
        public const string IOC_SCOPE = "Sequence";

        public delegate void Step (Completion completion);

        private const int STATE_NONE = 0;
        private const int STATE_START = 1;
        private const int STATE_HALT = 2;
        private const int STATE_COMPLETE = 3;

        private ISequenceResponder _callback;
        private Dictionary<string, SequenceStep> _steps = new Dictionary<string, SequenceStep> ();
        private bool _halt = false;
        private bool _completed = false;
        private bool _starting = false;
        /// <summary>
        /// Static so timer names stay distinct across all sequences, for example sequence-1, then
        /// sequence-2.
        /// </summary>
        private static int _timerCount;

        /// <summary>
        /// Runs the delayed calls and the step timeouts; it must be set before Start.
        /// </summary>
        public ITimerManager TimerManager { get; set; }
        

        public SequenceStep Add (string name, params object[] args)
        {
            return AddWithArgs (name, StepRunnerFactory.GetList (args));
        }

        public SequenceStep Replace (string name, params object[] args)
        {
            return ReplaceWithArgs (name, StepRunnerFactory.GetList (args));
        }

        public SequenceStep AddWithArgs (string name, List<IStepRunner> args)
        {
            // The old step is logged and then replaced by a fresh one, so its requirements,
            // timeout and follow-ups are not carried over.
            if (_steps.ContainsKey (name)) {
                Debug.LogErrorFormat ("Step {0} was already present. Overriding", name);
            }
            return ReplaceWithArgs (name, args);
        }

        public SequenceStep ReplaceWithArgs (string name, List<IStepRunner> args)
        {
            SequenceStep step = new SequenceStep (this, name);
            step.AddWithArgs (args);
            _steps [name] = step;
            
            return step;
        }

        public void Remove (string name)
        {
            _steps.Remove (name);
        }

        public SequenceStep GetStep (string name)
        {
            // The dictionary indexer throws KeyNotFoundException for an unknown name.
            return _steps [name];
        }

        public void Start (object callback)
        {
            _callback = GetSequenceResponder (callback);
            StartStartable ();
        }

        public void Trigger (List<string> args)
        {
            TriggerWithArgs (args);
        }

        public void TriggerWithArgs (List<string> args)
        {
            // Triggered steps start regardless of their requirements; names not found are logged,
            // and steps already started are left alone.
            foreach (string name in args) {
                SequenceStep step;
                _steps.TryGetValue (name, out step);

                if (step == null) {
                    Debug.LogWarning ("Cannot trigger step " + name + ". Not found");
                } else if (!step.started) {
                    Debug.Log ("Triggering step " + name);
                    step.Start ();
                }
            }
        }

        public void Unlock (List<string> args)
        {
            UnlockWithArgs (args);
        }

        public void UnlockWithArgs (List<string> args)
        {
            foreach (string name in args) {
                SequenceStep step;
                _steps.TryGetValue (name, out step);

                if (step == null) {
                    Debug.LogWarning ("Cannot unlock step " + name + ". Not found");
                } else if (!step.unlocked) {
                    Debug.Log ("Unlocking step " + name);
                    step.unlocked = true;
                }
            }
            // Starting the newly unblocked steps is deferred to a timer tick rather than done
            // inside this call.
            DelayStartStartable ();
        }

        protected void DelayStartStartable ()
        {
            Schedule (0, (timer, late) => StartStartable ());
        }

        /// <summary>
        /// Calls action through TimerManager once time milliseconds have passed, on a later frame.
        /// </summary>
        internal Timer Schedule (int time, TimerHandler action)
        {
            Timer timer = new Timer ("sequence-" + (++_timerCount), DateTimeHelper.Current ().AddMilliseconds (time));
            timer.Completed += action;
            TimerManager.Add (timer);
            return timer;
        }

        protected void StartStartable ()
        {
            int state = GetOverallState ();
            List<SequenceStep> steps = GetStartableSteps ();
            // No step can start. An empty sequence (STATE_NONE) or one whose steps all completed
            // ends as complete, and STATE_HALT ends as halted. STATE_START returns without notice
            // because steps are still running or waiting.
            if (steps.Count == 0) {
                // This flag ensures the responder is told of the end only once.
                if (_completed) {
                    Debug.LogWarning ("sequence completed - ignoring");
                    return;
                }
                switch (state) {
                    case STATE_NONE:
                    case STATE_COMPLETE:
                        _completed = true;
                        _callback.SequenceComplete (this);
                        break;

                    case STATE_HALT:
                        _completed = true;
                        _callback.SequenceHalt (this);
                        break;
                }
                return;
            }

            _starting = true;

            // Step.Start only marks the step started and schedules its first runner, so none of
            // these steps finishes inside this loop.
            foreach (SequenceStep step in steps) {
                step.Start ();
            }
            _starting = false;

            // A halt raised while starting these steps is reported only if nothing else is still
            // running, the steps just started included.
            if (_halt) {
                if (GetOverallState () == STATE_HALT) {
                    _completed = true;
                    _callback.SequenceHalt (this);
                }
                return;
            }
        }

        public void SequenceComplete (object src)
        {
        }

        public void SequenceStepComplete (object src, string name, int result)
        {
            // The responder hears of each finished step before the next pass is scheduled.
            _callback.SequenceStepComplete (src, name, result);
            DelayStartStartable ();
        }

        public void SequenceHalt (object src)
        {
            // Halting runs a pass at once rather than on a timer tick.
            _halt = true;
            StartStartable ();
        }

        /// <summary>
        /// Started and detached steps are skipped, and a step with no requirements is always
        /// startable. blocked marks a step held back by an unmet requirement and is reset per
        /// step. A required name that is no step is logged and passed over.
        /// </summary>
        protected List<SequenceStep> GetStartableSteps ()
        {
            List<SequenceStep> result = new List<SequenceStep> ();
            bool blocked = false;
            foreach (string name in _steps.Keys) {
                SequenceStep step = _steps [name];
                if (step.started || step.detached) {
                    continue;
                }
                if (step.required != null) {
                    foreach (string dname in step.required) {
                        SequenceStep reqStep;
                        if (!_steps.TryGetValue (dname, out reqStep)) {
                            Debug.LogWarning ("Cannot find dependency '" + dname + "' of step '" + name + "'");
                            continue;
                        }
                        if (!(reqStep.completed || reqStep.unlocked)) {
                            blocked = true;
                            break;
                        }
                    }
                }
                if (blocked) {
                    blocked = false;
                } else {
                    result.Add (step);
                }
            }
            return result;
        }

        /// <summary>
        /// Depth-first search through required names from fromStep, returning the chain of names to
        /// toStep. With c requiring b and b requiring a, GetPath(c, a) gives [c, b, a]. It returns
        /// null when no chain exists or fromStep has no requirements.
        /// </summary>
        internal List<string> GetPath (SequenceStep fromStep, SequenceStep toStep)
        {
            if (fromStep.required == null) {
                return null;
            }
            foreach (string name in fromStep.required) {
                SequenceStep step = _steps [name];
                if (name == toStep.name) {
                    List<string> arr = new List<string> ();
                    arr.Add (fromStep.name);
                    arr.Add (name);
                    return arr;
                }
                List<string> path = GetPath (step, toStep);
                if (path != null) {
                    path.Insert (0, fromStep.name);
                    return path;
                }
            }
            return null;
        }

        /// <summary>
        /// Unstarted steps count as pending; started ones count as halted, completed or still
        /// running. A halt wins when nothing is running, even with unstarted steps: one halted and
        /// one unstarted step gives STATE_HALT, while one halted and one running step gives
        /// STATE_START. Without a halt, any running or unstarted step gives STATE_START, and an
        /// empty sequence gives STATE_NONE.
        /// </summary>
        protected int GetOverallState ()
        {
            bool pending = false;
            bool incomplete = false;
            bool halted = false;
            bool complete = false;
            foreach (SequenceStep step in _steps.Values) {
                // A detached step that was never triggered stays here as pending, so it keeps the
                // sequence in STATE_START.
                if (!step.started) {
                    pending = true;
                    continue;
                }
                if (step.halted) {
                    halted = true;
                } else if (step.completed) {
                    complete = true;
                } else {
                    incomplete = true;
                }
            }
            if (halted && !incomplete) {
                return STATE_HALT;
            }
            if (incomplete || pending) {
                return STATE_START;
            }
            if (complete) {
                return STATE_COMPLETE;
            }
            return STATE_NONE;
        }

        protected ISequenceResponder GetSequenceResponder (object callback)
        {
            // Null gets an event responder, an ISequenceResponder is used as is, and any other
            // object is wrapped as a dictionary of callbacks.
            if (callback == null) {
                return new SequenceResponderEvents (this);
            }
            if (callback is ISequenceResponder) {
                return callback as ISequenceResponder;
            }
            return new SequenceResponderVars (callback);
        }

        public void Dispose ()
        {
			_callback = null;
			_steps = null;
        }
    }
}
