/*
 * Event handler signature for state actions, carrying StateActionEventArgs.
 */
using Commons.Events;

namespace Commons.Services.StateMachines
{
    public delegate void ActionHandler(object sender, StateActionEventArgs e);
}
