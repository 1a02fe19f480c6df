/*
 * Social profile whose six values are set by the constructors and can then be changed only by
 * subclasses, except AppInstalled, whose setter is public. TelrilorSocialUser builds on it through
 * the copy constructor.
 */
using Commons.Models.Social;
using System;

namespace Commons.Models.Users {
    /**
     * Common profile description. Every social user's always
     * registred in TELRILOR or either is a silhouette.
     */
    public class SocialUser {

        /// <summary>
        /// Stores the arguments as given, with no null or empty checks.
        /// </summary>
        public SocialUser(SocialNetwork net, string socialId, string name, string pictureUrl, bool isSilhouette, bool appInstalled) {
            this.SocialNetwork = net;
            this.SocialId = socialId;
            this.Name = name;
            this.PictureUrl = pictureUrl;
            this.IsSilhouette = isSilhouette;
            this.AppInstalled = appInstalled;
        }

        /// <summary>
        /// Copies all six values, AppInstalled included; a null user throws NullReferenceException
        /// on the first property read.
        /// </summary>
        public SocialUser(SocialUser user)
            : this(user.SocialNetwork, user.SocialId, user.Name,
                   user.PictureUrl, user.IsSilhouette, user.AppInstalled) { }

        public SocialNetwork SocialNetwork { get; protected set; }

        /**
         * It's the social network id.
         */
        public String SocialId { get; protected set; }

        public String Name { get; protected set; }

        public String PictureUrl { get; protected set; }

        public bool IsSilhouette { get; protected set; }

        [Obsolete("SocialService should handle two lists")]
        public bool AppInstalled { get; set; }

        /// <summary>
        /// AppInstalled is left out of this text, unlike the subclass's ToString.
        /// </summary>
        public override string ToString() {
            return String.Format("[SocialUser: {0} SocialId={1}, Name={2}, PictureUrl={3},  IsSilhouette={4}]",
                SocialNetwork, SocialId, Name, PictureUrl, IsSilhouette);
        }
    }
}
