namespace SocialNetworking {
    /// <summary>
    /// What the native client reports on a successful login: the account (its email), the profile
    /// and the access token.
    /// </summary>
    public class GooglePlusCredentials {

        public GooglePlusCredentials(string accountName, GooglePlusPerson person, string accessToken) {
            AccountName = accountName;
            Person = person;
            AccessToken = accessToken;
        }

        public string AccountName { get; private set; }

        public GooglePlusPerson Person { get; private set; }

        public string AccessToken { get; private set; }
    }
}
