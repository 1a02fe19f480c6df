/*
 * Moves the object in world space from its Start position to destPos with a quadratic ease-in,
 * while scaling it linearly to scale times its start size, both over totalTime seconds. Once t
 * reaches 1, it fires OnFinish every frame until it is disabled or destroyed.
 */
using UnityEngine;

public class SeedingTween : MonoBehaviour
{
    private Vector3 startPos;
    private Vector3 startScale;
    private Vector3 destScale;

    private float elapsedTime;

    public Vector3 destPos;
    public float scale;
    public float totalTime;

    public event BasicEventHandler OnFinish;

    // Use this for initialization
    void Start()
    {
        this.elapsedTime = 0;
        this.startPos = this.transform.position;
        this.startScale = this.transform.localScale;
        this.destScale = this.transform.localScale * scale;
    }

    // Update is called once per frame
    void Update()
    {
        this.elapsedTime += Time.deltaTime;
        float t = this.elapsedTime / totalTime;
        // destPos has to be set before Start runs, as SeedingEffect does right after AddComponent.
        this.transform.position = TweenVector(Mathf.Min(t, 1), startPos, destPos, Commons.Geom.Easing.Vector3.EaseInQuad);
        this.transform.localScale = TweenVector(Mathf.Min(t, 1), startScale, destScale, Commons.Geom.Easing.Vector3.EaseNone);
        if (t >= 1 && this.OnFinish != null)
        {
            this.OnFinish(this, BasicEventArgs.Empty);
        }
    }

    Vector3 TweenVector(float t, Vector3 source, Vector3 dest, Commons.Geom.Easing.Vector3.EaseFunction fn)
    {
        return fn(t, source, dest - source);
    }
}
