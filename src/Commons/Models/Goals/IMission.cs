/*
 * Mission that is fed BasicEventArgs events and has accomplishment and update checks.
 */
namespace Commons.Models.Goals {
	public interface IMission {
		bool NotifyEvent(BasicEventArgs eventArgs);
		bool CheckAccomplished();
		bool IsUpdated();
	}
}
