/*
 * Persistence for Happening records, looked up by id together with a type.
 */
using Commons.Models.Happenings;

namespace Commons.Daos.Happenings {
	public interface IHappeningDao {
		Happening Get(int happeningId, int type);
		void Insert(Happening happening);
		void Update(Happening happening);
	}
}
