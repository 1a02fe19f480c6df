/*
 * Declares storage for social users looked up by network and social id, while Save takes only the
 * user and no separate key.
 */
using Calnorex.Commons.Models.Socials;
using Commons.Models.Social;
using Commons.Models.Users;

namespace Calnorex.Commons.Daos.Socials {
    public interface ISocialUserDao {
        SocialUser Get(SocialNetwork network, string socialId);
        void Save(SocialUser socialUser);
    }
}
