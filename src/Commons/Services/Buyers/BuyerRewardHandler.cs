/*
 * Event handler signature for buyer rewards, carrying BuyerRewardEventArgs.
 */
using Commons.Events;

namespace Commons.Services.Buyers
{
    public delegate void BuyerRewardHandler(object sender, BuyerRewardEventArgs e);
}
