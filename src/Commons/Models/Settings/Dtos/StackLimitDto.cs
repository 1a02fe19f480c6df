using System.Xml.Serialization;
using Commons.Models.Settings.Dtos.Locks;

namespace Commons.Models.Settings.Dtos
{
    public class StackLimitDto
    {
        public StackLimitDto()
        {
            LimitValue = null;
        }

        /// <summary>
        /// Null when the attribute is absent. The XML name here is limitValue, not limit as in
        /// MarketSlotLimitDto.
        /// </summary>
        [XmlAttribute(AttributeName = "limitValue", Type = typeof (int?))]
        public int? LimitValue { get; set; }

        [XmlElement(ElementName = "lock", Namespace = "http://www.calnorex.com/schema/game/lock")]
        public LockDto Lock { get; set; }
    }
}
