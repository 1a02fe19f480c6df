/// <summary>
/// Tells the player the rain maker is unlocked. Its close button sends "Close".
/// </summary>
public class RainMakerUnlockPopup : Popup
{
	public RainMakerUnlockData UnlockData
	{
		get { return Data as RainMakerUnlockData; }
	}
}
