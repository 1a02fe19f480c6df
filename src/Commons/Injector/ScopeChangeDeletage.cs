/*
 * Delegate for scope-change notifications carrying ScopeChangeEventArgs.
 */
namespace Commons.Injector {
	public delegate void ScopeChangeDeletage(object sender, ScopeChangeEventArgs EventArgs);
}
