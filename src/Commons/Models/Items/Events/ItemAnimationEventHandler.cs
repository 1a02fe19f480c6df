/*
 * Event handler delegate carrying ItemAnimationEventArgs.
 */
namespace Commons.Models.Items.Events {
	public delegate void ItemAnimationEventHandler(object sender, ItemAnimationEventArgs e);
}
