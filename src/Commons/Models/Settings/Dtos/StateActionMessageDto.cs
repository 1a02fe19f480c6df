using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos
{
    public class StateActionMessageDto
    {
        [XmlAttribute(AttributeName = "type", Type = typeof (string))]
        public string Type { get; set; }

        /// <summary>
        /// The params attribute is kept as one unparsed string.
        /// </summary>
        [XmlAttribute(AttributeName = "params", Type = typeof(string))]
        public string Parameters { get; set; }

        [XmlAttribute(AttributeName = "action", Type = typeof (string))]
        public string Action { get; set; }
    }
}
