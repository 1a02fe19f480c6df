/*
 * Event handler signature for goal unlocking, carrying GoalUnlockedEventArgs.
 */
using Commons.Events;

namespace Commons.Services.Goals
{
    public delegate void GoalUnlockedHandler(object sender, GoalUnlockedEventArgs e);
}
