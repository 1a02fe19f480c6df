/*
 * Event handler signature for a buyer waking up, carrying BuyerEventArgs.
 */
using Commons.Events;

namespace Commons.Services.Buyers
{
    public delegate void BuyerAwakeHandler(object sender, BuyerEventArgs e);
}
