/*
 * Hands out objects one by one through GetNext, with reset and add or remove of objects.
 */
namespace Commons.Utils.Dealer
{
	public interface IObjectDealer
	{
		object GetNext();

		void Reset();

		void AddObjects(params object[] args);

		void RemoveObjects(params object[] args);

		void RemoveAllObjects();
	}
}
