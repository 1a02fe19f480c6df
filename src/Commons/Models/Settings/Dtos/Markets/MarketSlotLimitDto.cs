using System.Xml.Serialization;
using Commons.Models.Settings.Dtos.Locks;

namespace Commons.Models.Settings.Dtos.Markets
{
    /// <summary>
    /// A limit attribute that is absent leaves LimitValue null. A limit of 0 stays a distinct
    /// value.
    /// </summary>
    public class MarketSlotLimitDto
    {
        public MarketSlotLimitDto()
        {
            LimitValue = null;
        }

        /// <summary>
        /// The attribute name here is limit. StackLimitDto uses limitValue for its own limit.
        /// </summary>
        [XmlAttribute(AttributeName = "limit", Type = typeof (int?))]
        public int? LimitValue { get; set; }

        [XmlElement(ElementName = "lock", Namespace = "http://www.calnorex.com/schema/game/lock")]
        public LockDto Lock { get; set; }
    }
}
