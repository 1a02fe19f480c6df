using UnityEngine;

/// <summary>
/// Parent of the shown popups. Its background object is the block drawn under a blocking popup,
/// and a click on it reaches the popup through its button message.
/// </summary>
public class PopupHolder : MonoBehaviour
{
	public GameObject backgroundObject;

	/// <summary>
	/// Without a scene background the block is made here: a sprite whose click sends "Close" to
	/// the popup shown over it.
	/// </summary>
	void Awake()
	{
		if (backgroundObject == null)
		{
			backgroundObject = new GameObject("Background", typeof(UISprite), typeof(UIButtonMessage));
			backgroundObject.transform.parent = transform;
			backgroundObject.GetComponent<UIButtonMessage>().functionName = "Close";
			backgroundObject.SetActive(false);
		}
	}

	/// <summary>
	/// The block's texture is the screen as last drawn; nothing is drawn here, so only the
	/// background's size follows the screen.
	/// </summary>
	public void UpdateBackgroundTexture()
	{
		backgroundObject.transform.localScale = new Vector3(Screen.width, Screen.height, 1f);
	}

	/// <summary>
	/// Shows or hides the block. With animate the block fades in.
	/// </summary>
	public void ActivateBlock(bool block, bool animate)
	{
		backgroundObject.SetActive(block);

		if (block && animate && backgroundObject.GetComponent<UIWidget>() != null)
		{
			backgroundObject.GetComponent<UIWidget>().alpha = 0f;
			TweenAlpha.Begin(backgroundObject, 0.2f, 1f);
		}
	}
}
