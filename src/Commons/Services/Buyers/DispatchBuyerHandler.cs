/*
 * Event handler signature for dispatching a buyer, carrying DispatchBuyerEventArgs.
 */
using Commons.Events;

namespace Commons.Services.Buyers
{
    public delegate void DispatchBuyerHandler(object sender, DispatchBuyerEventArgs e);
}
