/*
 * A social profile tied to a numeric TelrilorId; both constructors copy the social fields through
 * SocialUser's copy constructor and then set the id.
 */
using Commons.Models.Social;
using System;

namespace Commons.Models.Users {
    public class TelrilorSocialUser : SocialUser {

        public TelrilorSocialUser(SocialUser social, long telrilorId) : base(social) {
            this.TelrilorId = telrilorId;
        }

        /// <summary>
        /// Copies the social fields and the TelrilorId from another TelrilorSocialUser.
        /// </summary>
        public TelrilorSocialUser(TelrilorSocialUser social)
            : this(social, social.TelrilorId) { }

        public long TelrilorId { get; protected set; }

        public override string ToString() {
            // Placeholder indices are out of argument order: {2} prints SocialNetwork first, then
            // TelrilorId and SocialId.
            return String.Format("[TelrilorSocialUser: {2} TelrilorId={0} SocialId={1}, Name={3} AppInstalled={4} Pic={5}]",
                TelrilorId, SocialId, SocialNetwork, Name, AppInstalled, PictureUrl);
        }
    }
}
