/*
 * Event handler signature for state changes, carrying ChangeStateEventArgs.
 */
using Commons.Events;

namespace Commons.Services.StateMachines
{
    public delegate void StateChangeHandler(object sender, ChangeStateEventArgs e);
}
