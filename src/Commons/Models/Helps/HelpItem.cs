namespace Commons.Models.Helps
{
	/// <summary>
	/// Help given on an item (named by IHelpService).
	/// </summary>
	public class HelpItem
	{
	}
}
