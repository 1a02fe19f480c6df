using UnityEngine;

namespace Commons.Controllers
{
	/// <summary>
	/// Input on the game screen. Disabled while a blocking popup is shown, so the screen under it
	/// takes no input.
	/// </summary>
	public class ScreenController : MonoBehaviour
	{
		public ScreenInput input = new ScreenInput();

		private Vector3 lastPointer;

		void Start()
		{
			lastPointer = Input.mousePosition;
		}

		/// <summary>
		/// A pointer that moved or a released button is an input change.
		/// </summary>
		void Update()
		{
			if (Input.mousePosition != lastPointer || Input.GetMouseButtonUp(0))
			{
				lastPointer = Input.mousePosition;
				input.RaiseInputChanged(this);
			}
		}
	}

	/// <summary>
	/// Raises inputChangedEvent whenever the player touches, drags or zooms the screen.
	/// </summary>
	public class ScreenInput
	{
		public event BasicEventHandler inputChangedEvent;

		public void RaiseInputChanged(object sender)
		{
			if (inputChangedEvent != null)
			{
				inputChangedEvent(sender, BasicEventArgs.Empty);
			}
		}
	}
}
