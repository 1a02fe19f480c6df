/*
 * Holds a backend login identity and token with an optional expiry instant; a null Expiration
 * means the session never expires.
 */
using Commons.Utils;
using System;

namespace Commons.Backend {
    public class Session {
        public Session(long userId, long telrilorId, string token, int ttl) {
            UserId = userId;
            TelrilorId = telrilorId;
            Token = token;
            // A ttl of 0 leaves Expiration null; other values add seconds to
            // DateTimeHelper.Current(), so a negative ttl gives an already expired session.
            if (ttl != 0) {
                Expiration = DateTimeHelper.Current().AddSeconds(ttl);
            }
        }

        public Session(long userId, long telrilorId, string token, DateTime? expiration) {
            UserId = userId;
            TelrilorId = telrilorId;
            Token = token;
            Expiration = expiration;
        }

        public long UserId { get; protected set; }
        public long TelrilorId { get; protected set; }
        public string Token { get; protected set; }
        public DateTime? Expiration { get; protected set; }

        public bool IsExpired() {
            // The strict > means a session still counts as live at its exact expiry instant.
            return Expiration != null && DateTimeHelper.Current() > Expiration.Value;
        }

        public override string ToString() {
            return string.Format("[Session: UserId={0}, TelrilorId={1}, Token={2}, Expiration={3}]", this.UserId, this.TelrilorId, this.Token, this.Expiration);
        }
    }
}
