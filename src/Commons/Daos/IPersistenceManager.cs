/*
 * Contract exposing a single call that clears caches.
 */
namespace Commons.Daos
{
	public interface IPersistenceManager
	{
		void ClearCaches();
	}
}
