/*
 * Describes one market: its per-offer limits, its price multiplier cap and its offer deletion
 * cost. It also carries an optional timer and lock, which come from their own schema namespaces.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Commons.Models.Settings.Dtos.Locks;
using Commons.Models.Settings.Dtos.Timers;

namespace Commons.Models.Settings.Dtos.Markets
{
    public class MarketDto
    {
        [XmlAttribute(AttributeName = "code")]
        public int Code { get; set; }

        [XmlAttribute(AttributeName = "maxQuantityPerOffer")]
        public int MaxQuantityPerOffer { get; set; }

        [XmlAttribute(AttributeName = "maxPriceMultiplier")]
        public float MaxPriceMultiplier { get; set; }

        [XmlAttribute(AttributeName = "deleteOfferCost")]
        public int DeleteOfferCost { get; set; }

        /// <summary>
        /// slotLimit elements sit directly under market, with no wrapper, one MarketSlotLimitDto
        /// each.
        /// </summary>
        [XmlElement(ElementName = "slotLimit", Namespace = "http://www.calnorex.com/schema/game/market")]
        public List<MarketSlotLimitDto> SlotLimitDtoList;

        /// <summary>
        /// This element is read from the timer namespace, not the market one, so a timemachine
        /// element written in the market namespace is not matched.
        /// </summary>
        [XmlElement(ElementName = "timemachine", Namespace = "http://www.calnorex.com/schema/game/timer")]
        public TimeMachineDto TimeMachine { get; set; }

        [XmlElement(ElementName = "lock", Namespace = "http://www.calnorex.com/schema/game/lock")]
        public LockDto Lock { get; set; }
    }
}
