using Commons.Models.Flags;

namespace Commons.Models.Users {
    /**
     * Users are the entities like persons that can be known by
     * its uniqueness in the game, its account, its nickname.
     * 
     * This object abstracts social networks, social ids, TELRILOR ids,
     * but carries all the flags relative to this player and this
     * game. 
     * 
     * It will never have social pictures, social name, social ids or
     * friends lists. Those are extras.
     * 
     * 
     * What is used to be confused:
     * 
     * //SocialUser:
     * This is a social aspect of an user. There're multiple
     * social networks, and an user can have a social representation
     * on each of them. SocialUser is a Facebook or PlayerManager
     * like representation of the user.
     * 
     * //TelrilorUser: 
     * It's a user with TELRILOR aspects. It can be a TelrilorSocialUser,
     * can be only a TELRILOR User, or also be a TelrilorSocialUser and TELRILOR User.
     * TELRILOR Users don't make specific assumption about its players.
     * They just play, perform actions and accumulate flags on their
     * accounts.
     * 
     * //TelrilorSocialUser
     * A person can play across multiple games. In one of those games
     * he can be represented by a TelrilorSocialUser, who has both TELRILOR and
     * Social components. In this case the game can retrieve information
     * about the player's social relationships, and hold private references
     * between sociality and player.
     */
    public class User {

        /// <summary>
        /// The flag sets are stored as given, not copied, so changes made through another holder of
        /// the same object show up here too.
        /// </summary>
        public User(long id, long telrilorId, IFlagSet gameFlags, IFlagSet customFlags, int txCount) {
            Id = id;
            TelrilorId = telrilorId;
            GameFlags = gameFlags;
            CustomFlags = customFlags;
            TxCount = txCount;
        }
         
        /// <summary>
        /// Id and TelrilorId are set independently; nothing here ties one to the other.
        /// </summary>
        public long Id { get; protected set; }

        public long TelrilorId { get; protected set; }

        /**
         * When in a game, there's an user on the grid, the grid is defined 
         * by a game, that's why there's that object "gameFlags", because it's only
         * about this player in this game that those flags are intended. Game
         * flags are defined by the game/model, updated by the model and interpreted
         * by the game.
         */
        public IFlagSet GameFlags { get; protected set; }

        /// <summary>
        /// Kept apart from GameFlags. The constructor takes game flags first, then custom flags;
        /// both have the same type, so swapped arguments still compile.
        /// </summary>
        public IFlagSet CustomFlags { get; protected set; }

        /// <summary>
        /// Unlike the other members, TxCount has a public setter and can change after construction.
        /// </summary>
        public int TxCount {get; set;}
    }
}
