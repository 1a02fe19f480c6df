/*
 * Event handler signature for authentication results, carrying AuthenticationEventArgs.
 */
using Commons.Events;

namespace Commons.Services.Social
{
    public delegate void AuthenticationHandler(object sender, AuthenticationEventArgs e);
}
