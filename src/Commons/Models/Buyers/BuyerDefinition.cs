namespace Commons.Models.Buyers
{
	/// <summary>
	/// Definition of a buyer (named by IBuyerService).
	/// </summary>
	public class BuyerDefinition
	{
	}
}
