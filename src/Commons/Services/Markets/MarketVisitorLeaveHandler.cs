/*
 * Event handler signature for a market visitor leaving, carrying MarketVisitorEventArgs.
 */
using Commons.Events;

namespace Commons.Services.Markets
{
    public delegate void MarketVisitorLeaveHandler(object sender, MarketVisitorEventArgs args);
}
