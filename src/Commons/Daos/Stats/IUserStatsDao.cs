/*
 * Reads, inserts, updates and deletes UserStats; none of these takes a key.
 */
using Commons.Models.Stats;

namespace Commons.Daos.Stats {
	public interface IUserStatsDao {
		UserStats Get();
		void Insert(UserStats stats);
		void Update(UserStats stats);
		void Delete();
	}
}
