/*
 * One action a stateful object can perform. It has a type, an internal flag, a duration, an
 * optional message, help action, cost, reward and lock, and an optional sound id. Any extra
 * attributes are kept as counters.
 */
using System.Xml;
using System.Xml.Serialization;
using Commons.Models.Settings.Dtos.Locks;
using Commons.Models.Settings.Dtos.TradeValues;

namespace Commons.Models.Settings.Dtos
{
    public class StateActionDto
    {
        public StateActionDto()
        {
            // Null means no soundId attribute was present.
            SoundId = null;
        }

        [XmlAttribute(AttributeName = "type")]
        public string Type { get; set; }

        [XmlAttribute(AttributeName = "internal")]
        public bool Internal { get; set; }

        [XmlElement(ElementName = "message", Namespace = "http://www.calnorex.com/schema/game/stateful", Type = typeof(StateActionMessageDto))]
        public StateActionMessageDto Message { get; set; }

        /// <summary>
        /// The help element uses StateActionHelpDto, which derives from this class, so a help
        /// action carries every action field and can itself contain another help element.
        /// </summary>
        [XmlElement(ElementName = "help", Namespace = "http://www.calnorex.com/schema/game/stateful", Type = typeof(StateActionHelpDto))]
        public StateActionHelpDto HelpAction { get; set; }

        /// <summary>
        /// TimeInSecs reads as 0 when the time attribute is absent.
        /// </summary>
        [XmlAttribute(AttributeName = "time")]
        public int TimeInSecs { get; set; }

        [XmlElement(ElementName = "cost", Namespace = "http://www.calnorex.com/schema/game/tradevalue")]
        public CostDto Cost { get; set; }

        [XmlElement(ElementName = "reward", Namespace = "http://www.calnorex.com/schema/game/tradevalue")]
        public RewardDto Reward { get; set; }

        [XmlElement(ElementName = "lock", Namespace = "http://www.calnorex.com/schema/game/lock")]
        public LockDto Lock { get; set; }

        [XmlIgnore]
        public int? SoundId { get; set; }

        /// <summary>
        /// The soundId attribute as written, since .NET's XmlSerializer reads no nullable attribute.
        /// </summary>
        [XmlAttribute(AttributeName = "soundId")]
        public string SoundIdText
        {
            // Returning null makes XmlSerializer omit soundId on write.
            get { return SoundId.HasValue ? XmlConvert.ToString(SoundId.Value) : null; }
            // The text is parsed as an invariant xs:int.
            set { SoundId = XmlConvert.ToInt32(value); }
        }

        /// <summary>
        /// XmlAnyAttribute collects every attribute not mapped to another member of this class,
        /// such as an extra name="value" pair, and XmlSerializer writes them back on output.
        /// </summary>
        [XmlAnyAttribute]
        public XmlAttribute[] Counters { get; set; }
    }
}
