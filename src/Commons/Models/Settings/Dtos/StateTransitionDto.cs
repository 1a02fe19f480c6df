/*
 * A transition from one state to the state id in to. It can have an optional duration, cost,
 * reward and lock, along with date, retroactive and dynamic settings and any extra attributes.
 */
using System.Xml;
using System.Xml.Serialization;
using Commons.Models.Settings.Dtos.Locks;
using Commons.Models.Settings.Dtos.TradeValues;

namespace Commons.Models.Settings.Dtos
{
    public class StateTransitionDto
    {
        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// To reads as 0 if the attribute is missing.
        /// </summary>
        [XmlAttribute(AttributeName = "to")]
        public int To { get; set; }
        
        /// <summary>
        /// Null means no time attribute, which is kept apart from an explicit time of 0.
        /// </summary>
        [XmlIgnore]
        public int? TimeInSecs { get; set; }

        /// <summary>
        /// The time attribute as written, since .NET's XmlSerializer reads no nullable attribute.
        /// </summary>
        [XmlAttribute(AttributeName = "time")]
        public string TimeInSecsText
        {
            // A null return omits time on write.
            get { return TimeInSecs.HasValue ? XmlConvert.ToString(TimeInSecs.Value) : null; }
            // The text is parsed as an invariant xs:int. For example, "60" gives 60.
            set { TimeInSecs = XmlConvert.ToInt32(value); }
        }

        [XmlElement(ElementName = "cost", Namespace = "http://www.calnorex.com/schema/game/tradevalue")]
        public CostDto Cost { get; set; }

        [XmlElement(ElementName = "reward", Namespace = "http://www.calnorex.com/schema/game/tradevalue")]
        public RewardDto Reward { get; set; }

        [XmlElement(ElementName = "lock", Namespace = "http://www.calnorex.com/schema/game/lock")]
        public LockDto Lock { get; set; }

        /// <summary>
        /// Date and Dynamic are kept as raw strings; no parsing is done here.
        /// </summary>
        [XmlAttribute(AttributeName = "date")]
        public string Date { get; set; }

        /// <summary>
        /// Retroactive defaults to false when the attribute is absent.
        /// </summary>
        [XmlAttribute(AttributeName = "retroactive")]
        public bool Retroactive { get; set; }

        [XmlAttribute(AttributeName = "dynamic")]
        public string Dynamic { get; set; }

        /// <summary>
        /// All attributes not mapped to members above are collected here and written back by
        /// XmlSerializer.
        /// </summary>
        [XmlAnyAttribute]
        public XmlAttribute[] Counters { get; set; }
    }
}
