/*
 * Buy-type options All, Any and None; All is the default value 0.
 */
namespace Commons.Models.Locks {
	public enum CanBuyType{
		All,
		Any,
		None
	}
}
