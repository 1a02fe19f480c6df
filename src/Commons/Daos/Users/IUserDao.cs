/*
 * User persistence: get by id, insert, update, and a delete that takes no key.
 */
using Commons.Models.Users;

namespace Commons.Daos.Users {
	public interface IUserDao {
		User Get(int id);
		void Insert(User user);
		void Update(User user);
		void Delete();
	}
}
