/*
 * Event handler signature for market costs, carrying MarketCostEventArgs.
 */
using Commons.Events;

namespace Commons.Services.Markets
{
    public delegate void MarketCostHandler(object sender, MarketCostEventArgs args);
}
