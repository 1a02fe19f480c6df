using Commons.Daos.Users;
using Commons.Models.Users;
using Commons.Preferences;

namespace Commons.Services.Users
{
	/// <summary>
	/// The current user, GamePrefs.UserId, read from and saved to the UserDao.
	/// </summary>
	public class UserService : IUserService
	{
		public IUserDao UserDao;

		public User GetUser()
		{
			return UserDao.Get((int) GamePrefs.UserId);
		}

		public void UpdateUser(User user)
		{
			UserDao.Update(user);
		}
	}
}
