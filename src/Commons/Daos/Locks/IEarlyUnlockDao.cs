/*
 * Stores lock ids: read them all as a collection, insert one, or delete all.
 */
using System.Collections.Generic;

namespace Commons.Daos.Locks {
	public interface IEarlyUnlockDao {
		ICollection<int> GetAll();
		void Insert(int lockId);
		void DeleteAll();
	}
}
