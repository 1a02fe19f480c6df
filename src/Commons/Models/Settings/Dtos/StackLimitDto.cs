/*
 * Grid stack limit settings: an optional numeric limit and an optional lock.
 */
using System.Xml;
using System.Xml.Serialization;
using Commons.Models.Settings.Dtos.Locks;

namespace Commons.Models.Settings.Dtos
{
    public class StackLimitDto
    {
        public StackLimitDto()
        {
            // Null means no limitValue attribute was given.
            LimitValue = null;
        }

        [XmlIgnore]
        public int? LimitValue { get; set; }

        /// <summary>
        /// The limitValue attribute as written, since .NET's XmlSerializer reads no nullable attribute.
        /// </summary>
        [XmlAttribute(AttributeName = "limitValue")]
        public string LimitValueText
        {
            // A null return makes XmlSerializer skip the attribute on write.
            get { return LimitValue.HasValue ? XmlConvert.ToString(LimitValue.Value) : null; }
            // The text is parsed as an invariant xs:int. For example, "4" gives 4.
            set { LimitValue = XmlConvert.ToInt32(value); }
        }

        [XmlElement(ElementName = "lock", Namespace = "http://www.calnorex.com/schema/game/lock")]
        public LockDto Lock { get; set; }
    }
}
