namespace Commons.Services.MarketTruck
{
    /// <summary>
    /// State of one slot in a market truck. Selling and Purchased are the user's own slots; the
    /// Neighbor states are the same on a neighbour's truck.
    /// </summary>
    public enum MarketTruckSlotState
    {
        Empty,
        OnSale,
        Sold,
        ToPurchase,
        Purchased,
        Blocked,
        Selling,
        SellingNeighbor,
        PurchasedNeighbor
    }
}
