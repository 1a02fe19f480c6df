/*
 * Sale terms: an optional reward and an optional cost, both elements from the tradevalue
 * namespace.
 */
using System.Xml.Serialization;
using Commons.Models.Settings.Dtos.TradeValues;

namespace Commons.Models.Settings.Dtos
{
    public class SellableDto
    {
        [XmlElement(ElementName = "reward", Namespace = "http://www.calnorex.com/schema/game/tradevalue")]
        public RewardDto Reward { get; set; }

        [XmlElement(ElementName = "cost", Namespace = "http://www.calnorex.com/schema/game/tradevalue")]
        public CostDto Cost { get; set; }
    }
}
