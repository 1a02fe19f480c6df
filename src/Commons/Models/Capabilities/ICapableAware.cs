/*
 * Receives a reference to a capable object of type T.
 */
namespace Commons.Models.Capabilities {
	public interface ICapableAware<T> where T:ICapable {
		void SetCapable(T capable);
	}
}
