/*
 * Event handler signature for placing a grid item, carrying PlaceItemEventArgs.
 */
using Commons.Events;

namespace Commons.Services.Grids
{
    public delegate void PlaceItemHandler(object sender, PlaceItemEventArgs e);
}
