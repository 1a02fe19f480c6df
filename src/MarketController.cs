using UnityEngine;

/// <summary>
/// The market screen. It opens only while enabled (the tutorial locks it); OnOpened is raised on
/// each opening.
/// </summary>
public class MarketController : MonoBehaviour
{
	public event BasicEventHandler OnOpened;

	public bool IsEnabled { get; private set; }

	public bool IsOpen { get; private set; }

	public MarketController()
	{
		IsEnabled = true;
	}

	public void DisableMarket()
	{
		IsEnabled = false;
	}

	public void EnableMarket()
	{
		IsEnabled = true;
	}

	/// <summary>
	/// Returns false when the market is locked or already open.
	/// </summary>
	public bool Open()
	{
		if (!IsEnabled || IsOpen)
		{
			return false;
		}

		IsOpen = true;

		if (OnOpened != null)
		{
			OnOpened(this, BasicEventArgs.Empty);
		}

		return true;
	}

	/// <summary>
	/// With animate the market would slide out; here it closes at once either way.
	/// </summary>
	public void Close(bool animate)
	{
		IsOpen = false;
	}
}
