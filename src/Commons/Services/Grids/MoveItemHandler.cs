/*
 * Event handler signature for moving a grid item, carrying MoveItemEventArgs.
 */
using Commons.Events;

namespace Commons.Services.Grids
{
    public delegate void MoveItemHandler(object sender, MoveItemEventArgs e);
}
