/*
 * One named news argument with its value, optionally limited to a language and a platform by plain
 * string attributes.
 */
using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos.News
{
    public class NewsArgDto
    {
        [XmlAttribute(AttributeName = "name", Type = typeof(string))]
        public string Name { get; set; }

        [XmlAttribute(AttributeName = "value", Type = typeof(string))]
        public string Value { get; set; }

        [XmlAttribute(AttributeName = "lang", Type = typeof(string))]
        public string Lang { get; set; }

        [XmlAttribute(AttributeName = "platform", Type = typeof(string))]
        public string Platform { get; set; }

    }
}
