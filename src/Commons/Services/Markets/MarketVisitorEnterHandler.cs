/*
 * Event handler signature for a market visitor entering, carrying MarketVisitorEventArgs.
 */
using Commons.Events;

namespace Commons.Services.Markets
{
    public delegate void MarketVisitorEnterHandler(object sender, MarketVisitorEventArgs args);
}
