using System.Collections;
using UnityEngine;

/// <summary>
/// Base of every popup prefab. Init plays the PopupAppearingTween on the same object (if any) and
/// raises DoneOpening when it completes; Close raises Closing (a handler may cancel), plays the
/// PopupHidingTween (if any), then raises Closed and destroys the popup.
/// </summary>
public class Popup : MonoBehaviour
{
	public event PopupEventHandler Closed;
	public event CancellableEventHandler Closing;
	public event PopupEventHandler DoneOpening;

	/// <summary>
	/// A blocking popup disables the screen under it while it is shown.
	/// </summary>
	public bool blockScreen = true;

	/// <summary>
	/// When set, the popup manager tracks a click on each of the popup's buttons.
	/// </summary>
	public bool TrackButtonEvents;

	public string popupName { get; set; }

	/// <summary>
	/// Type name of the popup that was on screen when this one was requested.
	/// </summary>
	public string CurrentOnShow { get; set; }

	public PopupData Data { get; set; }

	private bool closing;

	public virtual void Init()
	{
		PopupAppearingTween tween = GetComponent<PopupAppearingTween>();

		if (tween == null)
		{
			StartCoroutine(OpenNextFrame());
			return;
		}

		tween.OnCompleted -= RaiseDoneOpening;
		tween.OnCompleted += RaiseDoneOpening;
		tween.enabled = true;
	}

	/// <summary>
	/// Closes with the hiding animation; a Closing handler that sets Cancel keeps the popup open.
	/// Also the target of a "Close" button message.
	/// </summary>
	public void Close()
	{
		if (closing)
		{
			return;
		}

		CancellableEventArgs args = new CancellableEventArgs();

		if (Closing != null)
		{
			Closing(this, args);
		}

		if (args.Cancel)
		{
			return;
		}

		closing = true;
		PopupHidingTween tween = GetComponent<PopupHidingTween>();

		if (tween == null || !gameObject.activeInHierarchy)
		{
			Finish(this, BasicEventArgs.Empty);
			return;
		}

		tween.OnCompleted += Finish;
		tween.enabled = true;
	}

	/// <summary>
	/// Closes at once, without animation and without a chance to cancel.
	/// </summary>
	public void ForceClose()
	{
		if (closing)
		{
			return;
		}

		closing = true;

		if (Closing != null)
		{
			Closing(this, new CancellableEventArgs());
		}

		Finish(this, BasicEventArgs.Empty);
	}

	/// <summary>
	/// Without an animation the popup is open on the next frame, once whoever called Init listens.
	/// </summary>
	private IEnumerator OpenNextFrame()
	{
		yield return null;
		RaiseDoneOpening(this, BasicEventArgs.Empty);
	}

	private void RaiseDoneOpening(object sender, BasicEventArgs e)
	{
		if (DoneOpening != null)
		{
			DoneOpening(this, e);
		}
	}

	private void Finish(object sender, BasicEventArgs e)
	{
		if (Closed != null)
		{
			Closed(this, e);
		}

		Destroy(gameObject);
	}
}
