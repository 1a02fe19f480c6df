/*
 * Schedules local notifications, clears or cancels them, clears the badge number, and supplies a
 * default sound name.
 */
namespace Commons.Managers.Notifications {
	public interface ILocalNotificationService
	{
		void ScheduleLocalNotification(LocalNotificationInfo notification);
		void ClearLocalNotifications();
		void ClearBadgeNumber();
		void CancelAllLocalNotifications();
		string GetDefaultNotificationSound();
	}
}
