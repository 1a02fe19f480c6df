/*
 * Contract for components whose cached data can be cleared on request.
 */
namespace Commons.Daos
{
	public interface ICacheControl
	{
		void ClearCache();
	}
}
