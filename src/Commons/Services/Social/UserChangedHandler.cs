/*
 * Event handler signature for a changed user, carrying UserChangedEventArgs.
 */
using Commons.Events;
namespace Commons.Services.Social
{
    public delegate void UserChangedHandler(object sender, UserChangedEventArgs e);
}
