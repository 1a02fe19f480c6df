/*
 * Event handler signature for goal completion, carrying GoalCompleteEventArgs.
 */
using Commons.Events;

namespace Commons.Services.Goals
{
    public delegate void GoalCompleteHandler(object sender, GoalCompleteEventArgs e);
}
