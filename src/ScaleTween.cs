/*
 * Scales the object from its Start scale to scale times that scale over totalTime seconds with an
 * exponential ease-out. Once t reaches 1, it raises OnFinish on every later frame while it stays
 * enabled.
 */
using UnityEngine;

public class ScaleTween : MonoBehaviour
{
	private Vector3 startScale;
	private Vector3 destScale;

	private float elapsedTime;

	public float scale;
	public float totalTime;

	public event BasicEventHandler OnFinish;

	void Start()
	{
		this.elapsedTime = 0;
		this.startScale = this.transform.localScale;
		this.destScale = this.transform.localScale * scale;
	}

	void Update()
	{
		this.elapsedTime += Time.deltaTime;
		float t = this.elapsedTime / totalTime;
		this.transform.localScale = TweenVector(Mathf.Min(t, 1), this.startScale, this.destScale, Commons.Geom.Easing.Vector3.EaseOutExpo);
		if (t >= 1 && this.OnFinish != null)
		{
			this.OnFinish(this, BasicEventArgs.Empty);
		}
	}

	Vector3 TweenVector(float t, Vector3 source, Vector3 dest, Commons.Geom.Easing.Vector3.EaseFunction fn)
	{
		// The easing functions take a start value and a change, so dest minus source is passed.
		return fn(t, source, dest - source);
	}
}
