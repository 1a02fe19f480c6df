/*
 * Event handler signature for a user leaving a market, carrying MarketEventArgs.
 */
using Commons.Events;

namespace Commons.Services.Markets
{
    public delegate void UserMarketLeaveHandler(object sender, MarketEventArgs args);
}
