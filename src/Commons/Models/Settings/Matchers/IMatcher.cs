/*
 * Holds IRule<T> rules and tests whether a current value meets them.
 */
namespace Commons.Models.Settings.Matchers {
	public interface IMatcher<T> {
		bool Met(T currentValue);
		void AddRule(IRule<T> rule);
	}
}
