/*
 * Goal state identified only by a Name.
 */
namespace Commons.Models.Goals {
	public interface IGoalState {
		string Name { get; }
	}
}
