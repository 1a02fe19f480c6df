using System.Collections.Generic;
using Calnorex.Commons.Models.Socials;
using Commons.Models.Social;

namespace Calnorex.Commons.Daos.Socials {
    /// <summary>
    /// Credentials are kept per local user and keyed by the long user id; Save takes the user id
    /// apart from the credentials object.
    /// </summary>
    public interface ICredentialsDao {
        /// <summary>
        /// Gets the credentials of all local users
        /// </summary>
        /// <returns></returns>
        IEnumerable<Credentials> GetAll();

        /// <summary>
        /// Get all the credentials grouped by userId
        /// </summary>
        /// <returns></returns>
        Dictionary<long, Credentials> GetAllByUsersIds();

        /// <summary>
        /// Returns the credentials saved for one local user id.
        /// </summary>
        Credentials Get(long userId);

        /// <summary>
        /// Saves the crendetials of a user
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="credentials"></param>
        void Save(long userId, Credentials credentials);

        /// <summary>
        /// Deletes the credential with the given id
        /// </summary>
        /// <param name="id"></param>
        void Delete(long id);
    }
}
