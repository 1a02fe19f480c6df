using Commons.Services.Social;
using Commons.Models.Social;
using Commons.Utils;

namespace Commons.Backend
{
    /// <summary>
    /// Creates anonymous accounts on TELRILOR.
    /// </summary>
    public interface ITelrilorConnector
    {
        event AuthenticationHandler AuthenticationDone;

        /// <summary>
        /// Asks for a new anonymous account; the result holds its credentials.
        /// </summary>
        AsyncResult<Credentials> Authenticate();
    }
}
