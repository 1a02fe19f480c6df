/*
 * Event handler delegate carrying PromoChangeEventArgs.
 */
using Commons.Events;

namespace Commons.Managers {
	public delegate void PromoChangeHandler(object sender, PromoChangeEventArgs e);
}
