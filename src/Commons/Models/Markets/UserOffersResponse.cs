/*
 * Summarises one user's offers with user and Telrilor ids, a flag for whether offers exist, a
 * level and a bond string, all set once by the constructor.
 */
using System;

namespace Commons.Models.Markets
{
    public class UserOffersResponse
    {
        public UserOffersResponse(long userId, long telrilorId, bool hasOffers, int level, string bond)
        {
            UserId = userId;
            TelrilorId = telrilorId;
            HasOffers = hasOffers;
            Level = level;
            Bond = bond;
        }

        public long UserId { get; protected set; }
        public long TelrilorId { get; protected set; }
        public bool HasOffers { get; protected set; }
        public int Level { get; protected set; }
        public string Bond { get; protected set; }

        /// <summary>
        /// Puts every field on one bracketed line; a null Bond prints as empty text.
        /// </summary>
        public override string ToString()
        {
            return String.Format("[UserOffersResponse: UserId={0}, TelrilorId={1}, HasOffers={2}, Level={3}, Bond={4}]", UserId, TelrilorId, HasOffers, Level, Bond);
        }
    }
}
