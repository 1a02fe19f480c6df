/*
 * Holds a player's identity on one social network along with profile details such as name, email,
 * gender and optional birthday. Setters are protected, so outside code cannot change a value in
 * place. RefreshToken instead returns a copy made through Clone with only the token replaced.
 * SameUser decides identity from the network and the social id, so two credentials with different
 * tokens or profile data can still name one player.
 */
using System;

/** Credentials are the identification of the player using a Social Network.
 */
namespace Commons.Models.Social {
    public class Credentials: ICloneable {
        public Credentials(SocialNetwork network, string socialId, string token, string name, string email, SocialNetworking.Gender gender, DateTime? birthday) {
            this.Network = network;
            this.SocialId = socialId;
            this.Token = token;
            this.Name = name;
            this.Email = email;
            this.Gender = gender;
            this.Birthday = birthday;
        }

        public SocialNetwork Network { get; protected set; }

        public string SocialId { get; protected set; }

        public string Token { get; protected set; }
    
        public string Name { get; protected set; }
    
        public string Email { get; protected set; }
    
        public SocialNetworking.Gender Gender { get; protected set; }
    
        public DateTime? Birthday { get; protected set; }

        /// <summary>
        /// Network is compared by reference, because SocialNetwork does not override equality and
        /// each network exists as one shared static instance. Token and profile fields are ignored.
        /// A null argument throws.
        /// </summary>
        public bool SameUser(Credentials cred) {
            return this.Network == cred.Network && this.SocialId == cred.SocialId;
        }

        public Credentials RefreshToken(string token) {
            // Clone passes every current field to the constructor, so the copy starts identical to
            // this object, which stays unchanged.
            Credentials creds = (Credentials)this.Clone ();
            creds.Token = token;
            return creds;
        }

        #region ICloneable implementation

        public object Clone ()
        {
            return new Credentials (Network, SocialId, Token, Name, Email, Gender, Birthday);
        }

        #endregion

        public override string ToString ()
        {
            return string.Format ("[Credentials: Network={0}, SocialId={1}, Token={2}, Name={3}, Email={4}, Gender={5}, Birthday={6}]", Network, SocialId, Token, Name, Email, Gender, Birthday);
        }
    }
}
