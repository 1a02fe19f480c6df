using UnityEngine;

/// <summary>
/// A button that can be shown enabled or disabled; a disabled one has its collider off, so no click reaches it.
/// </summary>
public class UIButtonDisbale : MonoBehaviour
{
	public bool isEnabled = true;

	public void Enable(bool enable)
	{
		isEnabled = enable;
		UIButtonMessage message = GetComponent<UIButtonMessage>();
		if (message != null)
		{
			message.enabled = enable;
		}
		Collider buttonCollider = GetComponent<Collider>();
		if (buttonCollider != null)
		{
			buttonCollider.enabled = enable;
		}
	}
}
