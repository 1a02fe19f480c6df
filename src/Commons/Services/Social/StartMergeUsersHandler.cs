/*
 * Event handler signature for starting a user merge, carrying MergeUsersEventArgs.
 */
using Commons.Events;
namespace Commons.Services.Social
{
    public delegate void StartMergeUsersHandler(object sender, MergeUsersEventArgs e);
}
