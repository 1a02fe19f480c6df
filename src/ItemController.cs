using UnityEngine;

/// <summary>
/// The view of an item placed on the grid. A click on one of its icons sends it "Activate".
/// </summary>
public class ItemController : MonoBehaviour
{
	public event BasicEventHandler OnActivated;

	protected virtual void Activate()
	{
		if (OnActivated != null)
		{
			OnActivated(this, BasicEventArgs.Empty);
		}
	}
}
