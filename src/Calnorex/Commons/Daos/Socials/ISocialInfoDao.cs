using System.Collections.Generic;
using Calnorex.Commons.Models.Socials;
using Commons.Models.Social;
using Commons.Models.Users;

namespace Calnorex.Commons.Daos.Socials {
    /// <summary>
    /// Maps between a user's id on each social network and a long TELRILOR id, both ways, and caches
    /// profile picture URLs and friend lists.
    /// </summary>
    public interface ISocialInfoDao {
        /// <summary>
        /// Fetches a TELRILOR user id for the given user's social id
        /// </summary>
        /// <param name="socialNetwork">Social network of the user</param>
        /// <param name="socialId">Social id of the user</param>
        /// <returns></returns>
        long? GetTelrilorId(SocialNetwork socialNetwork, string socialId);

        /// <summary>
        /// Saves a TELRILOR id related to the given user's social id
        /// </summary>
        /// <param name="socialNetwork"></param>
        /// <param name="socialId"></param>
        /// <param name="telrilorId"></param>
        void SaveTelrilorId(SocialNetwork socialNetwork, string socialId, long telrilorId);

        /// <summary>
        /// Fetches all the social related ids for the given telrilorId
        /// </summary>
        /// <param name="telrilorId"></param>
        /// <returns></returns>
        Dictionary<SocialNetwork, string> GetSocialIds(long telrilorId);

        /// <summary>
        /// Saves the social related ids of the given user
        /// </summary>
        /// <param name="telrilorId"></param>
        /// <param name="socialIds"></param>
        void SaveSocialIds(long telrilorId, Dictionary<SocialNetwork, string> socialIds);

        /// <summary>
        /// Fetches the picture URL of the user
        /// identified with the given social network and id
        /// </summary>
        /// <param name="socialNetwork"></param>
        /// <param name="socialId"></param>
        /// <returns></returns>
        string GetPictureUrl(SocialNetwork socialNetwork, string socialId);
    
        /// <summary>
        /// Saves the URL of the profile picture of the user
        /// identified with the given social network and id
        /// </summary>
        /// <param name="socialNetwork"></param>
        /// <param name="socialId"></param>
        /// <param name="pictureUrl"></param>
        void SavePictureUrl(SocialNetwork socialNetwork, string socialId, string pictureUrl);
    
        /// <summary>
        /// Fetches those friends of the user that have the app installed
        /// </summary>
        /// <returns></returns>
        IList<SocialUser> GetFriendsWithApp();

        /// <summary>
        /// Saves the given list of friends with the app
        /// </summary>
        /// <param name="friends"></param>
        void SaveFriendsWithApp(IList<SocialUser> friends);

        /// <summary>
        /// Fetches those friends of the user that do not have the app installed
        /// </summary>
        /// <returns></returns>
        IList<SocialUser> GetFriendsWithoutApp();

        /// <summary>
        /// Saves the given list of friends without the app
        /// </summary>
        /// <param name="friends"></param>
        void SaveFriendsWithoutApp(IList<SocialUser> friends);
    }
}
