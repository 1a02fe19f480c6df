/*
 * Event handler signature for completed transition times, carrying
 * TransitionTimeCompleteEventArgs.
 */
using Commons.Events;

namespace Commons.Services.StateMachines
{
    public delegate void TransitionTimeCompleteHandler(object sender, TransitionTimeCompleteEventArgs e);
}
