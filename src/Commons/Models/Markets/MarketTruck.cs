namespace Commons.Models.Markets
{
	/// <summary>
	/// A seller's truck at one market (named by IMarketDao).
	/// </summary>
	public class MarketTruck
	{
	}
}
