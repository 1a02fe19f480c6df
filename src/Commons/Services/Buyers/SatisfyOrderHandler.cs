/*
 * Event handler signature for satisfying an order, carrying SatisfyOrderEventArgs.
 */
using Commons.Events;

namespace Commons.Services.Buyers
{
    public delegate void SatisfyOrderHandler(object sender, SatisfyOrderEventArgs e);
}
