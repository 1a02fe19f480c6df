namespace Commons.Services.MarketTruck
{
    /// <summary>
    /// State of one slot in a market truck.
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
