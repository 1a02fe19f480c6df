using Commons.Models.Social;

namespace Commons.Backend
{
    /// <summary>
    /// Credentials of an anonymous TELRILOR account: the id the server gave and the token the
    /// device sent when it asked for the account.
    /// </summary>
    public class AnonymousCredentials : Credentials
    {
        /// <summary>
        /// Initializes anonymous credentials; the gender is unknown and there is no birthday.
        /// </summary>
        /// <param name="socialId">Identifier given by TELRILOR.</param>
        /// <param name="token">Token sent in the credentials request.</param>
        /// <param name="ttl">Lifetime of the token, in the server's unit.</param>
        /// <param name="name">Display name.</param>
        /// <param name="email">E-mail, empty when unknown.</param>
        public AnonymousCredentials(string socialId, string token, int ttl, string name, string email)
            : base(SocialNetwork.Anonymous, socialId, token, name, email, SocialNetworking.Gender.Other, null)
        {
            Ttl = ttl;
        }

        /// <summary>
        /// Lifetime of the token, in the server's unit.
        /// </summary>
        public int Ttl { get; protected set; }
    }
}
