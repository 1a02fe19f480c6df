/*
 * Single rule that tests whether a target of type T meets it.
 */
namespace Commons.Models.Settings.Matchers {
	public interface IRule<T> { 
		bool Met(T target);
	}

}
