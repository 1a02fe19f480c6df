namespace Commons.Services.Markets
{
	/// <summary>
	/// Empty is 0 and the default, so an unset slot reads as Empty.
	/// </summary>
	public enum MarketTruckSlotState
	{
		Empty,
		OnSale,
		Sold,
		ToPurchase,
		Purchased,
		Blocked
	}
}
