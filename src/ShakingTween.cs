/*
 * Loops a bounce between the start position and the start position plus delta. Each cycle waits
 * asleepTime, shakes for awakeTime, then resets its clock to zero.
 */
using UnityEngine;

public class ShakingTween : MonoBehaviour {
    /// <summary>
    /// Final delta controlling the animation.
    /// </summary>
    public Vector3 startPos, delta;
    public bool stopped = false;
    /// <summary>
    /// Setting Stopped also resets the cycle, so resuming starts with the sleep phase again;
    /// writing the public field directly skips that reset.
    /// </summary>
    public bool Stopped {
        get {
            return stopped;
        } set {
            stopped = value;
            elapsedTime = 0;
        }
    }

    public float awakeTime, asleepTime, shakingTime;
    Vector3 destPos;
    float elapsedTime;
    
    // Use this for initialization
    void Start () {
        elapsedTime = 0;
        startPos = transform.localPosition;
        destPos = startPos + delta;
    }
    
    // Update is called once per frame
    void Update () {
        if(stopped) {
            return;
        }
        elapsedTime += Time.deltaTime;
        if (elapsedTime < asleepTime) {
            return;
        }
        if(elapsedTime < asleepTime + awakeTime) {
            // t counts from the start of the cycle, not of the shake; with asleepTime 1 and
            // shakingTime 0.5, the first shaking frame gives t 2 and PingPong 0.
            float t = elapsedTime / shakingTime;
            transform.localPosition = TweenVector(Mathf.PingPong(t, 1), startPos, destPos, Commons.Geom.Easing.Vector3.EaseInBounce);
        }
        else {
            elapsedTime = 0;
        }

    }
    
    Vector3 TweenVector (float t, Vector3 source, Vector3 dest, Commons.Geom.Easing.Vector3.EaseFunction fn) {
        return fn(t, source, dest - source);
    }    

    public void ForceDestroy() {
        transform.localPosition = startPos;
        Destroy(this);
    }
    
}
