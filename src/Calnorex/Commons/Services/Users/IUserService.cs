/*
 * Gets the User model and updates it as a whole object.
 */
using Commons.Models.Users;

namespace Calnorex.Commons.Services.Users {
    public interface IUserService {
        User GetUser();
        void UpdateUser(User user);
    }
}
