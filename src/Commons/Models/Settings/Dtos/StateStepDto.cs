/*
 * One step of a state: a name, a duration in seconds, and any unmapped attributes kept as
 * counters.
 */
using System.Xml;
using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos
{
    public class StateStepDto
    {
        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }

        [XmlAttribute(AttributeName = "time")]
        public int TimeInSecs { get; set; }

        /// <summary>
        /// Every attribute other than name and time lands here.
        /// </summary>
        [XmlAnyAttribute]
        public XmlAttribute[] Counters { get; set; }
    }
}
