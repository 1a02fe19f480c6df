using Commons.Models.Locks;

namespace Commons.Models.TradeValues
{
    /// <summary>
    /// A reward that performs Action on the items of the given codes in one grid, each with
    /// Probability percent (100 means always).
    /// </summary>
    public class ItemInteractTradeValue : ITradeValue
    {
        public const string TYPE = "itemInteract";

        public ItemInteractTradeValue(string action, int gridCode, int probability, int[] codes)
        {
            Action = action;
            GridCode = gridCode;
            Probability = probability;
            Codes = codes;
        }

        public string Action { get; private set; }
        public int GridCode { get; private set; }
        public int Probability { get; private set; }
        public int[] Codes { get; private set; }

        public string Type
        {
            get { return TYPE; }
        }

        public Lock Lock { get; set; }
    }
}
