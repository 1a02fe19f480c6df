/*
 * Event handler signature for a buyer falling asleep, carrying BuyerEventArgs.
 */
using Commons.Events;
namespace Commons.Services.Buyers
{
    public delegate void BuyerAsleepHandler(object sender, BuyerEventArgs e);
}
