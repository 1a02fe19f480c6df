namespace Commons.Models.Settings
{
    /// <summary>
    /// Game codes, versions, keys and server URLs. Every value is read from Config on each get, so
    /// a changed setting (for example "server.url") takes effect at once. Each URL is "server.url"
    /// followed by a path from the settings file, the Google ones "google.url"; the payments URLs
    /// add a method path to the payments base path.
    /// </summary>
    public static class GameSettings
    {
        /// <summary>
        /// Numeric build version (sent as "v" in the login data).
        /// </summary>
        public static int Version
        {
            get { return int.Parse(Get("game.version")); }
        }

        /// <summary>
        /// Version name shown to users and trackers, e.g. 1.0.0.
        /// </summary>
        public static string FullVersion
        {
            get { return Get("game.version.full"); }
        }

        public static string GameCodeTelrilor
        {
            get { return Get("game.code.telrilor"); }
        }

        public static string GameCodePmts
        {
            get { return Get("game.code.pmts"); }
        }

        public static string GameCodeComplaints
        {
            get { return Get("game.code.complaints"); }
        }

        /// <summary>
        /// Length of the random token sent when an anonymous account is created.
        /// </summary>
        public static int AnonymousTokenSize
        {
            get { return int.Parse(Get("anonymous.token.size")); }
        }

        public static string CreateAnonymousUrl
        {
            get { return Url("telrilor.anonymous.path"); }
        }

        public static string LoginUrl
        {
            get { return Url("telrilor.login.path"); }
        }

        /// <summary>
        /// Where online messages are posted.
        /// </summary>
        public static string OnlineUrl
        {
            get { return Url("game.online.path"); }
        }

        public static string ToTelrilorIdsUrl
        {
            get { return Url("telrilor.to.telrilor.ids.path"); }
        }

        public static string ToSocialIdsUrl
        {
            get { return Url("telrilor.to.social.ids.path"); }
        }

        public static string ComplaintsTicketUrl
        {
            get { return Url("complaints.ticket.path"); }
        }

        /// <summary>
        /// Format string: {0} takes the ticket id.
        /// </summary>
        public static string ComplaintsAttachUrl
        {
            get { return Url("complaints.attach.path"); }
        }

        public static string UpsightApiKey
        {
            get { return Get("upsight.api.key"); }
        }

        /// <summary>
        /// Format string: {0} takes the api key and {1} the command.
        /// </summary>
        public static string UpsightApiUrl
        {
            get { return Url("upsight.path"); }
        }

        /// <summary>
        /// Base of the secure payments URLs; also the server_url of the Facebook pay dialog.
        /// </summary>
        public static string PmtsBaseSiteSecureUrl
        {
            get { return Url("pmts.secure.path"); }
        }

        public static string PmtsGetProductByIdMethod
        {
            get { return Url("pmts.path") + Get("pmts.method.product"); }
        }

        public static string PmtsGetProductByIdSecureMethod
        {
            get { return PmtsBaseSiteSecureUrl + Get("pmts.method.product"); }
        }

        public static string PmtsGetProductsMethod
        {
            get { return Url("pmts.path") + Get("pmts.method.products"); }
        }

        public static string PmtsGetProductsSecureMethod
        {
            get { return PmtsBaseSiteSecureUrl + Get("pmts.method.products"); }
        }

        public static string PmtsBillingMethod
        {
            get { return Url("pmts.path") + Get("pmts.method.billing"); }
        }

        public static string PmtsBillingSecureMethod
        {
            get { return PmtsBaseSiteSecureUrl + Get("pmts.method.billing"); }
        }

        public static string PmtsBillingPinMethod
        {
            get { return Url("pmts.path") + Get("pmts.method.pin"); }
        }

        public static string PmtsBillingPinSecureMethod
        {
            get { return PmtsBaseSiteSecureUrl + Get("pmts.method.pin"); }
        }

        /// <summary>
        /// Key handed to the Google store at start (GoogleIAB.init).
        /// </summary>
        public static string SecureBillingKey
        {
            get { return Get("billing.key"); }
        }

        public static string GooglePlusAPIKey
        {
            get { return Get("google.plus.api.key"); }
        }

        /// <summary>
        /// Google+ batch of people lookups. Format string: {0} takes the api key.
        /// </summary>
        public static string GooglePlusBatchUrl
        {
            get { return GoogleUrl("google.plus.batch.path"); }
        }

        /// <summary>
        /// Format string: {0} takes the api key and {1} the person id.
        /// </summary>
        public static string GooglePlusImageUrl
        {
            get { return GoogleUrl("google.plus.image.path"); }
        }

        /// <summary>
        /// Format string: {1} takes the achievement id ({0}, the token, is not in the path).
        /// </summary>
        public static string GoogleAchievementUnlockUrl
        {
            get { return GoogleUrl("google.games.unlock.path"); }
        }

        /// <summary>
        /// The signed-in player's achievements.
        /// </summary>
        public static string GoogleAchievementsUrl
        {
            get { return GoogleUrl("google.games.achievements.path"); }
        }

        /// <summary>
        /// Comma-separated Facebook read permissions.
        /// </summary>
        public static string FBScope
        {
            get { return Get("facebook.scope"); }
        }

        /// <summary>
        /// Comma-separated Facebook publish permissions; empty asks for none.
        /// </summary>
        public static string FBScopeWrite
        {
            get { return Get("facebook.scope.write"); }
        }

        /// <summary>
        /// Facebook object id sent with "send" and "askfor" requests.
        /// </summary>
        public static string ProductObjectId
        {
            get { return Get("facebook.product.object.id"); }
        }

        /// <summary>
        /// Store page link shared with Google+ invitations.
        /// </summary>
        public static string MarketPublicUrl
        {
            get { return Get("market.public.url"); }
        }

        public static string MoPubAdUnit
        {
            get { return Get("mopub.ad.unit"); }
        }

        public static string AdColonyAppId
        {
            get { return Get("adcolony.app.id"); }
        }

        private static string Get(string key)
        {
            return Config.Instance.Get(key);
        }

        private static string Url(string pathKey)
        {
            return Get("server.url") + Get(pathKey);
        }

        private static string GoogleUrl(string pathKey)
        {
            return Get("google.url") + Get(pathKey);
        }
    }
}
