/*
 * Event handler signature for stocking items, carrying StockItemEventArgs.
 */
using Commons.Events;

namespace Commons.Services.Stocks
{
    public delegate void StockItemHandler(object sender, StockItemEventArgs e);
}
