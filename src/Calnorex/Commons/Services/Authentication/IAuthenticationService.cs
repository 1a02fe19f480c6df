/*
 * Declares session handling: it reads the current session or the session for a given user id and
 * saves a session. It also runs an asynchronous native login from credentials and a login action.
 */
using Commons.Backend;
using Commons.Models.Social;
using Calnorex.Commons.Models.Socials;
using Calnorex.Commons.Utils.Threading;
using Commons.Utils;

namespace Calnorex.Commons.Services.Authentication {
    public interface IAuthenticationService {
        Session GetSession();
        Session GetSession(long userId);
        void SaveSession(Session session);
        AsyncResult<Session> NativeLogin(Credentials credentials, ILoginAction loginAction);
    }
}
