namespace Commons.Utils
{
	/// <summary>
	/// A look the game can be shown in (named by ISkinService).
	/// </summary>
	public class Skin
	{
	}
}
