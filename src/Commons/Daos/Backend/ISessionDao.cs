/*
 * Reads the stored Session and saves one under an integer id.
 */
using Commons.Backend;

namespace Commons.Daos.Backend {
	public interface ISessionDao {
		Session Get();
		void Save(int id, Session session);
	}
}
