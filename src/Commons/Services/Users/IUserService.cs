/*
 * Reads the current User and writes back an updated one.
 */
using Commons.Models.Users;

namespace Commons.Services.Users
{
	public interface IUserService
	{
		User GetUser();
		
		void UpdateUser(User user);
	}
}
