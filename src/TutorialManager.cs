using System.Collections.Generic;
using Commons.Managers.Tutorial;
using UnityEngine;

/// <summary>
/// Runs a tutorial: its steps one after another, each starting when the one before has ended.
/// </summary>
public class TutorialManager : MonoBehaviour
{
	public bool isPlayingTutorial { get; private set; }

	private Queue<TutorialStep> steps = new Queue<TutorialStep>();

	public void Play(IEnumerable<TutorialStep> tutorial)
	{
		foreach (TutorialStep step in tutorial)
		{
			steps.Enqueue(step);
		}

		if (!isPlayingTutorial)
		{
			isPlayingTutorial = true;
			Next(null, null);
		}
	}

	private void Next(object sender, System.EventArgs e)
	{
		if (steps.Count == 0)
		{
			isPlayingTutorial = false;
			return;
		}

		TutorialStep step = steps.Dequeue();
		step.Ended += Next;
		step.Start();
	}
}
