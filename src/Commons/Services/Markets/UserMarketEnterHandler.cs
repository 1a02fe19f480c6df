/*
 * Event handler signature for a user entering a market, carrying MarketEventArgs.
 */
using Commons.Events;

namespace Commons.Services.Markets
{
    public delegate void UserMarketEnterHandler(object sender, MarketEventArgs args);
}
