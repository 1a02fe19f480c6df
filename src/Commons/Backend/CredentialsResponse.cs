namespace Commons.Backend
{
    using System;
    using System.Text;
    using Commons.Utils;

    /// <summary>
    /// Response from TELRILOR credentials request.
    /// </summary>
    public class CredentialsResponse
    {
        /// <summary>
        /// Initializes this object with the specified JSON.
        /// </summary>
        /// <param name="response">TELRILOR response object for the credentials request.</param>
        /// <param name="token">Token used to call the credentials API.</param>
        /// <see cref="CredentialsRequest"/>
        public CredentialsResponse(JSONObject response, string token)
        {
            // Only the "hadError" flag picks the branch, so a reply that omits it is read as a
            // success and must then carry a "token" object.
            Success = !response.GetBoolean("hadError");
            if (Success)
            {
                JSONObject JSONToken = response.GetObject("token");
                string id = JSONToken.GetString("id");
                long issuedAt = JSONToken.GetLong("issued_at");
                // Both timestamps share one unit, so their difference is a lifetime in that unit:
                // issued_at 1000 and expires 4600 give 3600.
                long expires = JSONToken.GetLong("expires");
                // GuessEmail always returns an empty string, so every anonymous credential gets
                // the same empty e-mail.
                string email = GuessEmail();
                // The id comes from the reply, but the token is the one the caller sent, not one
                // read from the JSON.
                Credentials = new AnonymousCredentials(
                    id,
                    token,
                    (int)(expires - issuedAt), // Subtract to get a duration, not an absolult time value;
                                               // cast to int cannot create coverflow here as the result
                                               // is rather small than huge.
                    "Anonymous",
                    email);
            }
            else
            {
                // On failure Credentials stays null; the message joins code and text, for example
                // "42: denied".
                JSONObject JSONError = response.GetObject("error");
                Message = JSONError.GetString("code") + ": " + JSONError.GetString("message");
            }
        }
        /// <summary>
        /// Determines whether the scucessful request was made.
        /// </summary>
        public bool Success { get; protected set; }
        /// <summary>
        /// If successful, contains obtained credentials information.
        /// </summary>
        public AnonymousCredentials Credentials { get; protected set; }
        /// <summary>
        /// If request was unseccessful, contains the information about the error.
        /// </summary>
        public string Message { get; protected set; }
        /// <summary>
        /// Last chance to get the anonymous e-mail getting the data from the device.
        /// </summary>
        /// <remarks>
        /// If future versions of Unity or Android add new getters to construct the
        /// e-mail, this method has to be modified to check more data.
        /// Now it returns an empty string.
        /// </remarks>
        protected string GuessEmail()
        {
            // HACK. Use common e-mail for all users.
            return String.Empty;
        }
    }
}
