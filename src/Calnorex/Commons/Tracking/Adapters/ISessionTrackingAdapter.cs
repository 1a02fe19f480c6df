namespace Calnorex.Commons.Tracking.Adapters
{
    /// <summary>
    /// Session tracking adapter.
    /// </summary>
    public interface ISessionTrackingAdapter
    {
        /// <summary>
        /// Gets the install query string.
        /// </summary>
        /// <returns>The install query string.</returns>
        string GetInstallQueryString();

        /// <summary>
        /// Gets the session query string.
        /// </summary>
        /// <returns>The session query string.</returns>
        string GetSessionQueryString();
    }
}
