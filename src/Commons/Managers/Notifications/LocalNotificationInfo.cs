namespace Commons.Managers.Notifications {
	/// <summary>
	/// A notification the device shows while the game is closed.
	/// </summary>
	public class LocalNotificationInfo
	{
	}
}
