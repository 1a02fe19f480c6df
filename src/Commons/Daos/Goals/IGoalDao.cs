/*
 * Persistence contract that loads UserGoals and saves tasks and goals one at a time.
 */
using Commons.Models.Goals;

namespace Commons.Daos.Goals {
	public interface IGoalDao {
		UserGoals GetGoals();
		void SaveTask(Task task);
		void SaveGoal(Goal goal);
		void DeleteAll();
	}
}
