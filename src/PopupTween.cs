/*
 * Base components for popup show and hide animations. Each one turns itself off in Awake, so its
 * animation waits until a caller sets enabled, and subclasses put their motion in OnEnable. The
 * appearing variant reports OnReady through IsReady and OnCompleted through CompleteTween; the
 * hiding variant only has OnCompleted. Handlers receive the component as sender and a new
 * BasicEventArgs.
 */
using UnityEngine;

public class PopupAppearingTween : MonoBehaviour
{
    private BasicEventHandler onCompletedHandler;
    private BasicEventHandler onReadyHandler;

    public event BasicEventHandler OnCompleted
    {
        add
        {
            onCompletedHandler += value;
        }
        remove
        {
            onCompletedHandler -= value;
        }
    }

    public event BasicEventHandler OnReady
    {
        add
        {
            this.onReadyHandler += value;
        }
        remove
        {
            this.onReadyHandler -= value;
        }
    }

    void Awake(){
        // Leaves the component off, so a subclass only starts animating when a caller enables it.
        this.enabled = false;
    }

    public virtual void OnEnable()
    {}

    public virtual void IsReady()
    {
        if (this.onReadyHandler != null)
        {
            this.onReadyHandler(this, new BasicEventArgs());
        }
    }

    /// <summary>
    /// Subclasses call this when their motion ends; with no subscriber it does nothing.
    /// </summary>
    protected void CompleteTween()
    {
        if (onCompletedHandler != null)
        {
            onCompletedHandler(this, new BasicEventArgs());
        }
    }
}

public class PopupHidingTween : MonoBehaviour
{
    private BasicEventHandler onCompletedHandler;

    public event BasicEventHandler OnCompleted
    {
        add
        {
            onCompletedHandler += value;
        }
        remove
        {
            onCompletedHandler -= value;
        }
    }

    void Awake()
    {
        this.enabled = false;
    }

    public virtual void OnEnable()
    {}

    protected void CompleteTween()
    {
        if (onCompletedHandler != null)
        {
            onCompletedHandler(this, new BasicEventArgs());
        }
    }
}
