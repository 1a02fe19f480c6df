/*
 * One news item: an id, a template, a priority, display settings kept as raw strings, an optional
 * lock and an optional list of arguments.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Commons.Models.Settings.Dtos.Locks;

namespace Commons.Models.Settings.Dtos.News
{
    public class NewsDefinitionDto
    {
        [XmlElement(ElementName = "lock", Namespace = "http://www.calnorex.com/schema/game/lock")]
        public LockDto Lock { get; set; }

        /// <summary>
        /// Arguments sit inside an args wrapper, one arg element per entry.
        /// </summary>
        [XmlArray(ElementName = "args", Namespace = "http://www.calnorex.com/schema/game/news", IsNullable = false)]
        [XmlArrayItem(ElementName = "arg", Namespace = "http://www.calnorex.com/schema/game/news")]
        public List<NewsArgDto> Args = null;

        [XmlAttribute(AttributeName = "id", Type = typeof(int))]
        public int Id { get; set; }

        [XmlAttribute(AttributeName = "template", Type = typeof(string))]
        public string Template { get; set; }

        /// <summary>
        /// Several attribute names are hyphenated, so they do not match the property names.
        /// </summary>
        [XmlAttribute(AttributeName = "default-lang", Type = typeof(string))]
        public string DefaultLang { get; set; }

        [XmlAttribute(AttributeName = "show-on", Type = typeof(string))]
        public string ShowOn { get; set; }

        /// <summary>
        /// Both show-on and times-to-show are kept as strings; no parsing happens here.
        /// </summary>
        [XmlAttribute(AttributeName = "times-to-show", Type = typeof(string))]
        public string TimesToShow { get; set; }

        /// <summary>
        /// If the attribute is absent, the int default of 0 is used.
        /// </summary>
        [XmlAttribute(AttributeName = "priority", Type = typeof(int))]
        public int Priority { get; set; }

    }
}
