using System;
using UnityEngine;

/// <summary>
/// Base of the plain screens. Show sets Visible and draws the screen, Hide clears Visible. A button
/// press is raised as OnClick.
/// </summary>
public abstract class AbstractGUI : MonoBehaviour
{
	public event EventHandler<GUIButtonEventArgs> OnClick;

	public bool Visible { get; private set; }

	public virtual void Show()
	{
		Visible = true;
		Draw();
	}

	public virtual void Hide()
	{
		Visible = false;
	}

	protected virtual void Draw()
	{
	}

	/// <summary>
	/// Called by the screen's buttons; listeners get the button type.
	/// </summary>
	public void OnButtonClick(GUIButtonType buttonType)
	{
		EventHandler<GUIButtonEventArgs> handler = OnClick;
		if (handler != null)
		{
			handler(this, new GUIButtonEventArgs(buttonType));
		}
	}
}
