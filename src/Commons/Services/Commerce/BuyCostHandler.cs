/*
 * Event handler signature for buy costs, carrying BuyCostEventArgs.
 */
using Commons.Events;

namespace Commons.Services.Commerce
{
    public delegate void BuyCostHandler(object sender, BuyCostEventArgs e);
}
