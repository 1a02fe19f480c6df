/*
 * Event handler signature for market rewards, carrying MarketRewardEventArgs.
 */
using Commons.Events;

namespace Commons.Services.Markets
{
    public delegate void MarketRewardHandler(object sender, MarketRewardEventArgs args);
}
