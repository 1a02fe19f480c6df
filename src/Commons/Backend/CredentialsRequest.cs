namespace Commons.Backend
{
    /// <summary>
    /// Request for game network (TELRILOR) credentials to a bacaground dispatcher.
    /// </summary>
    public class CredentialsRequest
    {
        /// <summary>
        /// Initializes a request with the given game code and game token.
        /// </summary>
        /// <param name="gameCode">A game code identifying the game in the game network.</param>
        /// <param name="token">A token obtained from game network servers.</param>
        public CredentialsRequest(string gameCode, string token)
        {
            // No argument is checked, so a null game code or token is stored as is and ToString
            // prints an empty slot for it.
            GameCode = gameCode;
            Token = token;
        }
        /// <summary>
        /// A game code identifying the game in the game network.
        /// </summary>
        public string GameCode { get; protected set; }
        /// <summary>
        /// A token obtained from game network servers.
        /// </summary>
        public string Token { get; protected set; }
        /// <summary>
        /// Returns a pretty string for debug purposes.
        /// </summary>
        /// <returns>
        /// A string describing this object.
        /// </returns>
        public override string ToString()
        {
            // The token goes into this string verbatim, so the result carries the credential
            // wherever it is logged.
            return "gc:" + GameCode + ", ct:" + Token;
        }
    }
}
