namespace Commons.Backend
{
    using Commons.Utils;

    /// <summary>
    /// Implementation of TELRILOR user merge login action.
    /// </summary>
    public class MergeAction : ILoginAction
    {
        /// <summary>
        /// Name of the login action.
        /// </summary>
        public const string Name = "automerge";
        /// <summary>
        /// Initializes the merge action with the specified options.
        /// </summary>
        /// <param name="targetTelrilorId">The identifier of the target TELRILOR user. This identifier is given to the user in addition to login and password.</param>
        /// <param name="tryMerge">Create a user on-the-fly if no user matching the given social network credentials is found?</param>
        /// <param name="targetMayHaveGame">May the target user have played this game before?</param>
        public MergeAction(long targetTelrilorId, bool tryMerge, bool targetMayHaveGame)
        {
            // The server reads these four option keys by name; "appParams" is always sent as an
            // empty object.
            JSONObject options = new JSONObject();
                options.Add("targetTelrilorId", targetTelrilorId);
                options.Add("tryMerge", tryMerge);
                options.Add("targetMayHaveGame", targetMayHaveGame);
                options.Add("appParams", new JSONObject());
            RequestJSON = new JSONObject();
                // Name is a const, so every instance sends "automerge" as the action name.
                RequestJSON.Add("name", Name);
                RequestJSON.Add("options", options);
        }
        /// <summary>
        /// Construct JSON request for this login action.
        /// </summary>
        public JSONObject RequestJSON { get; protected set; }
        /// <summary>
        /// Convenience function to construct the action that transfers an anonymous game progress of <paramref name="telrilorIdofAnonymousUser"/>
        /// to the new user that logs in.
        /// </summary>
        /// <param name="telrilorIdofAnonymousUser">Identifier of an anonymous user to transfer.</param>
        /// <returns>
        /// The login action for this transfer.
        /// </returns>
        public static MergeAction SwitchAccounts(long telrilorIdofAnonymousUser)
        {
            // Same target and tryMerge as DropSocialNetworkUser; only targetMayHaveGame differs,
            // false here.
            return new MergeAction(telrilorIdofAnonymousUser, true, false);
        }
        /// <summary>
        /// Convenience function to construct the action that ignores the progress of the anonymous user <paramref name="telrilorIdofAnonymousUser"/>
        /// of the current login with the social network profile known to background; if the user is not known yet, the action
        /// will create a new user for this social profile with a new permanent account separated from <paramref name="telrilorIdofAnonymousUser"/>.
        /// </summary>
        /// <param name="telrilorIdofAnonymousUser">Identifier of an anonymous user whose progress should be lost.</param>
        /// <returns>
        /// The login action to drop all the progress of the anonymous user.
        /// </returns>
        public static MergeAction DropSocialNetworkUser(long telrilorIdofAnonymousUser)
        {
            // Differs from SwitchAccounts only in targetMayHaveGame being true.
            return new MergeAction(telrilorIdofAnonymousUser, true, true);
        }
    }
}
