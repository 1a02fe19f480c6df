/*
 * Event handler delegate for zoom button events, with BasicEventArgs.
 */
namespace Commons.Game.Facades {
	public delegate void ZoomButtonsHandler(object sender, BasicEventArgs e);
}
