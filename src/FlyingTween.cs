using System;
using UnityEngine;

/// <summary>
/// Moves a transform in its local plane from (startX, startY) to (finalX, finalY) at depth Z,
/// scaling from originalScale to finalScale, over duration seconds of real time from startTime.
/// The owner calls Update every frame; onFinish runs once, at the end.
/// </summary>
public class FlyingTween
{
	public Transform transform;
	public float startTime;
	public float duration = 1f;
	public float startX, startY, Z, finalX, finalY;
	public Vector3 originalScale, finalScale;

	private Action onFinish;
	private Action onStep;
	private bool finished;

	public FlyingTween(Action onFinish, Action onStep = null)
	{
		this.onFinish = onFinish;
		this.onStep = onStep;
	}

	public void Update()
	{
		if (finished)
		{
			return;
		}

		float t = Mathf.Clamp01((Time.realtimeSinceStartup - startTime) / duration);
		// The flight speeds up towards the target.
		float k = Commons.Geom.Easing.Float.EaseInQuad(t, 0f, 1f);
		transform.localPosition = new Vector3(startX + (finalX - startX) * k, startY + (finalY - startY) * k, Z);
		transform.localScale = originalScale + (finalScale - originalScale) * t;

		if (onStep != null)
		{
			onStep();
		}

		if (t >= 1f)
		{
			finished = true;
			onFinish();
		}
	}
}
