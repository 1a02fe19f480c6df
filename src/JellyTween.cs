using UnityEngine;

/// <summary>
/// A jelly wobble: Hold squashes the object, which then springs back to its rest scale with a
/// damped oscillation over totalTime seconds.
/// </summary>
public class JellyTween : MonoBehaviour
{
	public float totalTime = 0.6f;
	public float squash = 0.2f;

	protected Vector3 restScale;
	protected float elapsedTime = -1f;

	public bool IsWobbling
	{
		get { return elapsedTime >= 0f; }
	}

	protected virtual void Awake()
	{
		restScale = transform.localScale;
	}

	public void Hold()
	{
		elapsedTime = 0f;
	}

	public virtual void Update()
	{
		if (!IsWobbling)
		{
			return;
		}

		elapsedTime += Time.deltaTime;
		float t = Mathf.Clamp01(elapsedTime / totalTime);
		float s = squash * (1f - t) * Mathf.Cos(t * 3f * Mathf.PI);
		transform.localScale = new Vector3(restScale.x * (1f + s), restScale.y * (1f - s), restScale.z * (1f + s));

		if (t >= 1f)
		{
			elapsedTime = -1f;
			transform.localScale = restScale;
		}
	}
}
