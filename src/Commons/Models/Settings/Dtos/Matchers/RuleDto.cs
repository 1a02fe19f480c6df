/*
 * One matcher rule: a key, an operator name and a values string, all read as raw attribute text.
 */
using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos.Matchers
{
    public class RuleDto
    {
        [XmlAttribute(AttributeName = "key", Type = typeof (string))]
        public string Key { get; set; }

        [XmlAttribute(AttributeName = "operator", Type = typeof (string))]
        public string Operator { get; set; }

        /// <summary>
        /// Values stays one unsplit string here.
        /// </summary>
        [XmlAttribute(AttributeName = "values", Type = typeof (string))]
        public string Values { get; set; }
    }
}
