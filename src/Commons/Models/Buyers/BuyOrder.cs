namespace Commons.Models.Buyers
{
	/// <summary>
	/// An order of a buyer (named by IBuyerService).
	/// </summary>
	public class BuyOrder
	{
	}
}
