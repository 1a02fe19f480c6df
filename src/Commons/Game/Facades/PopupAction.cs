/*
 * Names seven outcomes a popup can report, from Close to Retry.
 */
namespace Commons.Game.Facades
{
	public enum PopupAction
	{
		Close,
		Ok,
		Cancel,
		Video,
		Support,
		Custom,
		Retry
	}
}
