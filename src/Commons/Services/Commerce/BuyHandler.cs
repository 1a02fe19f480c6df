/*
 * Event handler signature for purchases, carrying BuyEventArgs.
 */
using Commons.Events;

namespace Commons.Services.Commerce
{
    public delegate void BuyHandler(object sender, BuyEventArgs e);
}
