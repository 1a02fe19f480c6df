/*
 * Persists an incident as a code and an info string, plus an always flag.
 */
namespace Commons.Daos.Incidents {
	public interface IIncidentDao {
		void Save(string code, string info, bool always);
	}
}
