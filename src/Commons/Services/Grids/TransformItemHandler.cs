/*
 * Event handler signature for transforming an item, carrying TransformItemEventArgs.
 */
using Commons.Events;

namespace Commons.Services.Grids
{
    public delegate void TransformItemHandler(object sender, TransformItemEventArgs e);
}
