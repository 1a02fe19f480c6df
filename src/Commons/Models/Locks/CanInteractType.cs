/*
 * Interaction-type options All, Any and None; All is the default value 0.
 */
namespace Commons.Models.Locks {
	public enum CanInteractType{
		All,
		Any,
		None
	}
}
