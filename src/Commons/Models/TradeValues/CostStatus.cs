namespace Commons.Models.TradeValues
{
    /// <summary>
    /// A cost as it would be paid, and whether the user can pay it now.
    /// </summary>
    public class CostStatus
    {
        public CostStatus(ITradeValue value, bool affordable)
        {
            Value = value;
            Affordable = affordable;
        }

        public ITradeValue Value { get; private set; }
        public bool Affordable { get; private set; }
    }
}
