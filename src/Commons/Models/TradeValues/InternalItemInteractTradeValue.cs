using Commons.Models.Locks;

namespace Commons.Models.TradeValues
{
    /// <summary>
    /// An item-interaction reward narrowed to one item; it has the same type, so the trade
    /// service sends it to the same processor.
    /// </summary>
    public class InternalItemInteractTradeValue : ITradeValue
    {
        public InternalItemInteractTradeValue(string action, int itemId)
        {
            Action = action;
            ItemId = itemId;
        }

        public string Action { get; private set; }
        public int ItemId { get; private set; }

        public string Type
        {
            get { return ItemInteractTradeValue.TYPE; }
        }

        public Lock Lock { get; set; }
    }
}
