/*
 * Event handler signature for removing a placed item, carrying RemovePlacedItemEventArgs.
 */
using Commons.Events;

namespace Commons.Services.Grids
{
    public delegate void RemoveItemHandler(object sender, RemovePlacedItemEventArgs e);
}
