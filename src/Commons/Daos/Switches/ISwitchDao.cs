/*
 * Stores boolean switches by name, with insert, single and bulk delete, and name listing.
 */
using System.Collections.Generic;

namespace Commons.Daos.Switches {
	public interface ISwitchDao {
		bool? Get(string name);
		void Insert(string name, bool value);
		void Delete(string name);
		void DeleteAll();
		IEnumerable<string> GetAll();
	}
}
