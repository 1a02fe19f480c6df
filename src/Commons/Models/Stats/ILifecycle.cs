/*
 * Pending-changes contract: report whether there are changes and apply them.
 */
namespace Commons.Models.Stats {
	public interface ILifecycle {
		void Apply();
		bool HasChanges();
	}
}
