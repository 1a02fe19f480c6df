/*
 * Event handler signature for taking items, carrying TakeItemEventArgs.
 */
using Commons.Events;

namespace Commons.Services.Stocks
{
    public delegate void TakeItemHandler(object sender, TakeItemEventArgs e);
}
