using System.Xml;
using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos
{
    /// <summary>
    /// A missing time reads as 0. Any attribute besides name and time ends up in Counters.
    /// </summary>
    public class StateStepDto
    {
        [XmlAttribute(AttributeName = "name", Type = typeof (string))]
        public string Name { get; set; }

        [XmlAttribute(AttributeName = "time", Type = typeof (int))]
        public int TimeInSecs { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] Counters { get; set; }
    }
}
