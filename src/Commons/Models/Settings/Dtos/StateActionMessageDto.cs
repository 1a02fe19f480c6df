/*
 * The message part of a state action, made of type, params and action strings.
 */
using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos
{
    public class StateActionMessageDto
    {
        [XmlAttribute(AttributeName = "type")]
        public string Type { get; set; }

        /// <summary>
        /// The params attribute fills Parameters.
        /// </summary>
        [XmlAttribute(AttributeName = "params")]
        public string Parameters { get; set; }

        [XmlAttribute(AttributeName = "action")]
        public string Action { get; set; }
    }
}
