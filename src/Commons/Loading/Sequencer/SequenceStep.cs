/*
 * A named step of a Sequence that holds a queue of runners and runs them one at a time. Start
 * marks it started, arms an optional timeout timer and schedules CallNext. CallNext takes the
 * first runner, hands it a fresh Completion and completes that at once unless the runner marked it
 * pending. Each finished Completion comes back through SequenceComplete, which schedules the next
 * runner, or ends the step at once if it was skipped. When the queue is empty the step fires its
 * triggers and unlocks, reports to the sequence and drops its sequence reference; the remaining
 * methods configure the step and return it for chaining.
 */
using System.Collections.Generic;
using Commons.Loading.Sequencer;
using Commons.Loading.Sequencer.Runners;
using Commons.Models.Timers;

namespace Commons.Loading.Sequencer
{
	public class SequenceStep : ISequenceStep
	{
		public const int STATUS_OK = 1;
		public const int STATUS_SKIPPED = 2;
		public const int STATUS_TIMEOUT = 3;
		
		private Sequence _seq;
		private string _name;
		private List<string> _required;
		private bool _started;
		private bool _completed;
		private bool _timedout;
		private bool _halted;
		private bool _detached;
		private bool _unlocked;
		private List<IStepRunner> _funcs;
		private List<IStepRunner> _funcsTimeout;
		/// <summary>
		/// Shared by Timeout, TimeoutTriggers and TimeoutUnlocks, so the last call sets the delay:
		/// Timeout(5000) followed by TimeoutTriggers(2000, x) arms 2000 ms.
		/// </summary>
		private int _timeout;
		private Timer _timeoutRef;
		private List<string> _timeoutTriggers;
		private List<string> _triggers;
		private List<string> _unlocks;
		private List<string> _timeoutUnlocks;
		private Timer _delayTimer;

		public SequenceStep (Sequence seq, string name)
		{
			_seq = seq;
			_name = name;
		}

		public Sequence seq {
			get {
				return _seq;
			}
		}

		public string name {
			get {
				return _name;
			}
		}

		public List<string> required {
			get {
				return _required;
			}
		}

		public bool started {
			get {
				return _started;
			}
		}

		public bool completed {
			get {
				return _completed;
			}
		}

		public bool timedout {
			get {
				return _timedout;
			}
		}

		public bool halted {
			get {
				return _halted;
			}
		}

		public bool detached {
			get {
				return _detached;
			}
		}

		public bool unlocked {
			get {
				return _unlocked;
			}
			set {
				_unlocked = value;
			}
		}

		public void Add (params object[] args)
		{
			AddWithArgs (StepRunnerFactory.GetList (args));
		}

		public void AddWithArgs (List<IStepRunner> funcs)
		{
			_funcs = _funcs == null ? new List<IStepRunner> () : _funcs;
			_funcs.AddRange (funcs);
		}
		
		public void Start ()
		{
			if (_started) {
				Debug.LogWarning ("Step '" + _name + "' already started. Ignoring");
				return;
			}
			Debug.Log ("starting step " + _name);
			
			_started = true;
			if (_timeout > 0) {
				_timeoutRef = _seq.Schedule (_timeout, (timer, late) => OnTimeout ());
			}
			
			DelayCallNext ();
		}

		protected void OnTimeout ()
		{
			Debug.Log ("step " + name + " timeOut");
			// On timeout the remaining queue is replaced by the timeout runners, or emptied. The
			// next CallNext runs those runners, and the step then completes with STATUS_TIMEOUT.
			if (!_completed && !_timedout) {
				_timedout = true;
				if (_funcsTimeout != null) {
					_funcs = _funcsTimeout;
				} else {
					_funcs.Clear ();
				}
				if (_timeoutTriggers != null) {
					_seq.TriggerWithArgs (_timeoutTriggers);
				}
				if (_timeoutUnlocks != null) {
					_seq.UnlockWithArgs (_timeoutUnlocks);
				}
				DelayCallNext ();
			}
		}

		protected void DelayCallNext ()
		{
			// At most one CallNext is scheduled at a time; the timer field is cleared when it
			// fires, so the next call can schedule again.
			if (_delayTimer != null) {
				return;
			}
			_delayTimer = _seq.Schedule (0, (timer, late) => {
				_delayTimer = null;
				Wrapped ();
			});
		}

		private void Wrapped ()
		{
			CallNext ();
		}

		protected void CallNext ()
		{
			// An empty queue ends the step: the pending timeout timer is removed, then triggers,
			// unlocks and the step report run in that order.
			if (_funcs.Count == 0) {
				if (_timeoutRef != null) {
					_seq.TimerManager.Remove (_timeoutRef.Id);
					_timeoutRef = null;
				}
				if (!_completed) {
					Debug.Log ("step " + name + " completed");
					_completed = true;
					if (_triggers != null) {
						_seq.TriggerWithArgs(_triggers);
					}
					if (_unlocks != null) {
						_seq.UnlockWithArgs(_unlocks);
					}
					_seq.SequenceStepComplete(this, _name, _timedout ? STATUS_TIMEOUT : STATUS_OK);
					_seq = null;
				}
				return;
			}
			IStepRunner func = _funcs[0];
			_funcs.Remove(_funcs[0]);
			Completion completion = new Completion(this);
			func.Start (completion);
			completion.CompleteIfNotPending ();
		}

		public ISequenceStep Requires (params object[] args)
		{
			_required = _required == null ? new List<string> () : _required;
			foreach (string arg in args) {
				// Each name must already be a step in the sequence, because GetStep uses the
				// dictionary indexer and throws for an unknown key. Requiring a step also undoes
				// Detach.
				SequenceStep step = _seq.GetStep(arg);
				_seq.GetPath(step, this);
				_required.Add(arg);
			}
			_detached = false;
			
			return this;
		}

		public ISequenceStep Detach ()
		{
			// A detached step is never picked by GetStartableSteps; it starts only through a
			// trigger.
			_required = null;
			_detached = true;
			
			return this;
		}

		public ISequenceStep Append (string name, params object[] args)
		{
			// Adds a new step that requires this one and returns it, so seq.Add("a",
			// f).Append("b", g) makes b wait until a completes or is unlocked.
			ISequenceStep step = _seq.AddWithArgs(name, StepRunnerFactory.GetList(args));
			step.Requires(_name);
			
			return step;
		}

		public ISequenceStep Timeout (int time, params object[] args)
		{
			return TimeoutWithArgs (time, StepRunnerFactory.GetList (args));
		}

		public ISequenceStep TimeoutWithArgs (int time, List<IStepRunner> args)
		{
			_timeout = time;
			_funcsTimeout = args;
			
			return this;
		}

		public ISequenceStep Triggers (List<string> args)
		{
			_triggers = args;
			
			return this;
		}

		public ISequenceStep TimeoutTriggers (int time, List<string> args)
		{
			_timeout = time;
			_timeoutTriggers = args;
			
			return this;
		}

		public ISequenceStep Unlocks (List<string> args)
		{
			_unlocks = args;
			
			return this;
		}

		public ISequenceStep TimeoutUnlocks (int time, List<string> args)
		{
			_timeout = time;
			_timeoutUnlocks = args;
			
			return this;
		}

		public void SequenceComplete (Completion completion)
		{
			if (_completed) {
				return;
			}
			if (completion.skipped) {
				_completed = true;
				_seq.SequenceStepComplete(this, _name, STATUS_SKIPPED);
				_seq = null;
				return;
			}
			DelayCallNext ();
		}

		public void SequenceStepComplete (object src, string name, int result)
		{
		}

		public void SequenceHalt (object src)
		{
			_halted = true;
			_seq.SequenceHalt(this);
		}
	}
}
