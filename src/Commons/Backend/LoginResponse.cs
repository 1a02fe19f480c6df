namespace Commons.Backend
{
    using System.Text;
    using Commons.Models;
    using Commons.Utils;

    /// <summary>
    /// Class encapsulating TELRILOR login response.
    /// </summary>
    public class LoginResponse
    {
        /// <summary>
        /// Initializes the response with the given JSON object.
        /// </summary>
        /// <param name="response">Response JSON.</param>
        public LoginResponse(JSONObject response)
        {
            // A reply without "hadError" takes the success branch, which then needs a "session"
            // object.
            Success = !response.GetBoolean("hadError");
            if (Success)
            {
                JSONObject JSONSession = response.GetObject("session");
                long userId = JSONSession.GetLong("userId");
                long telrilorId = JSONSession.GetLong("telrilorId");
                string token = JSONSession.GetString("token");
                // The ttl is read as an int while both ids are read as longs.
                int ttl = JSONSession.GetInteger("ttl");
                Session = new Session(userId, telrilorId, token, ttl);
            }
            else
            {
                // On failure Session stays null, and on success ErrorCode stays 0 and ErrorMessage
                // null, so Success must be checked first.
                JSONObject JSONError = response.GetObject("error");
                ErrorCode = JSONError.GetInteger("code");
                ErrorMessage = JSONError.GetString("message");
            }
        }
        /// <summary>
        /// Determines whether the scucessful request was made.
        /// </summary>
        public bool Success { get; protected set; }
        /// <summary>
        /// Error code of the failing login request. Valid only if <see cref="Success"/> is <c>false</c>.
        /// </summary>
        public int ErrorCode { get; protected set; }
        /// <summary>
        /// Human-readable description of the failing login request. Valid only if <see cref="Success"/> is <c>false</c>.
        /// </summary>
        public string ErrorMessage { get; protected set; }
        /// <summary>
        /// Session associated with the successful login request. Valid only if <see cref="Success"/> is <c>true</c>.
        /// </summary>
        public Session Session { get; protected set; }
    }
}
