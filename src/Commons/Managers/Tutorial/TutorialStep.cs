using System;

namespace Commons.Managers.Tutorial
{
	/// <summary>
	/// One step of a tutorial, tied to the goal it teaches. Start runs Starting; the step ends once,
	/// through EndStep, at once when endAtOnce is set.
	/// </summary>
	public abstract class TutorialStep
	{
		public event EventHandler Ended;

		public int GoalCode { get; private set; }

		public bool IsEnded { get; private set; }

		protected TutorialStep(int goalCode)
		{
			GoalCode = goalCode;
		}

		protected virtual bool endAtOnce
		{
			get { return false; }
		}

		public void Start()
		{
			Starting();

			if (endAtOnce)
			{
				EndStep();
			}
		}

		protected virtual void Starting()
		{
		}

		protected void EndStep()
		{
			if (IsEnded)
			{
				return;
			}

			IsEnded = true;

			if (Ended != null)
			{
				Ended(this, EventArgs.Empty);
			}
		}
	}
}
