/*
 * A market slot limit with an optional numeric limit and an optional lock.
 */
using System.Xml;
using System.Xml.Serialization;
using Commons.Models.Settings.Dtos.Locks;

namespace Commons.Models.Settings.Dtos.Markets
{
    public class MarketSlotLimitDto
    {
        public MarketSlotLimitDto()
        {
            // Null means no limit attribute was given.
            LimitValue = null;
        }

        [XmlIgnore]
        public int? LimitValue { get; set; }

        /// <summary>
        /// The limit attribute as written, since .NET's XmlSerializer reads no nullable attribute.
        /// </summary>
        [XmlAttribute(AttributeName = "limit")]
        public string LimitValueText
        {
            // Returning null when there is no value makes XmlSerializer omit the attribute on
            // write.
            get { return LimitValue.HasValue ? XmlConvert.ToString(LimitValue.Value) : null; }
            // The text is parsed as an invariant xs:int. For example, "12" gives 12.
            set { LimitValue = XmlConvert.ToInt32(value); }
        }

        [XmlElement(ElementName = "lock", Namespace = "http://www.calnorex.com/schema/game/lock")]
        public LockDto Lock { get; set; }
    }
}
