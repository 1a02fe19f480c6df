using UnityEngine;

/// <summary>
/// Opens a popup by growing it from nothing to its shown scale over totalTime seconds.
/// </summary>
public class PopupZoomInTween : PopupAppearingTween
{
	public float totalTime = 0.25f;

	private Vector3 shownScale;
	private float elapsedTime;

	public override void OnEnable()
	{
		shownScale = transform.localScale;
		elapsedTime = 0f;
		transform.localScale = Vector3.zero;
	}

	void Update()
	{
		elapsedTime += Time.deltaTime;
		float t = Mathf.Clamp01(elapsedTime / totalTime);
		transform.localScale = Commons.Geom.Easing.Vector3.EaseOutExpo(t, Vector3.zero, shownScale);

		if (t >= 1f)
		{
			enabled = false;
			IsReady();
			CompleteTween();
		}
	}
}

/// <summary>
/// Closes a popup by shrinking it to nothing over totalTime seconds.
/// </summary>
public class PopupZoomOutTween : PopupHidingTween
{
	public float totalTime = 0.2f;

	private Vector3 shownScale;
	private float elapsedTime;

	public override void OnEnable()
	{
		shownScale = transform.localScale;
		elapsedTime = 0f;
	}

	void Update()
	{
		elapsedTime += Time.deltaTime;
		float t = Mathf.Clamp01(elapsedTime / totalTime);
		transform.localScale = Commons.Geom.Easing.Vector3.EaseInQuad(t, shownScale, -shownScale);

		if (t >= 1f)
		{
			enabled = false;
			CompleteTween();
		}
	}
}
