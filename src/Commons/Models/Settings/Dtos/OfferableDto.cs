/*
 * Trade settings read as a level, a progress value and an optional reward element from the
 * tradevalue namespace.
 */
using System.Xml.Serialization;
using Commons.Models.Settings.Dtos.TradeValues;

namespace Commons.Models.Settings.Dtos
{
    public class OfferableDto
    {
        [XmlAttribute(AttributeName = "level")]
        public int Level { get; set; }

        /// <summary>
        /// Level and Progress read as 0 when the attribute is absent.
        /// </summary>
        [XmlAttribute(AttributeName = "progress")]
        public int Progress { get; set; }

        [XmlElement(ElementName = "reward", Namespace = "http://www.calnorex.com/schema/game/tradevalue")]
        public RewardDto Reward { get; set; }
    }
}
