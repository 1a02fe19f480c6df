using System;

namespace Commons.Models.Markets
{
    /// <summary>
    /// One offer in a market truck slot: what is sold, for how much, and who bought it (BuyerId 0
    /// while unsold). DwellTime is when the offer leaves; null when unknown.
    /// </summary>
    public class MarketOffer
    {
        public long SellerId { get; set; }
        public int MarketId { get; set; }
        public int Slot { get; set; }
        public DateTime? DwellTime { get; set; }
        public int ItemCode { get; set; }
        public int Quantity { get; set; }
        public int Price { get; set; }
        public long BuyerId { get; set; }
        public string StatUnit { get; set; }
        public int Checksum { get; set; }
        public string Label { get; set; }
    }
}
