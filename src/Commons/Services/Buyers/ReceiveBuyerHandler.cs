/*
 * Event handler signature for receiving a buyer, carrying ReceiveBuyerEventArgs.
 */
using Commons.Events;

namespace Commons.Services.Buyers
{
    public delegate void ReceiveBuyerHandler(object sender, ReceiveBuyerEventArgs e);
}
