/*
 * Root of the news XML, holding a list of news-item elements that are not wrapped in a container.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos.News
{
    [XmlRoot(ElementName = "news", Namespace = "http://www.calnorex.com/schema/game/news")]
    [XmlInclude(typeof(NewsConfigDto))]
    public class NewsConfigDto
    {
        [XmlElement(ElementName = "news-item", Namespace = "http://www.calnorex.com/schema/game/news", Type = typeof(NewsDefinitionDto))]
        public List<NewsDefinitionDto> News;

        /// <summary>
        /// This default is written as xsi:schemaLocation on serialization. A value present in the
        /// input replaces it.
        /// </summary>
        [XmlAttribute(AttributeName = "schemaLocation", Namespace = "http://www.w3.org/2001/XMLSchema-instance")]
        public string xsiSchemaLocation = "schema/news.xsd";
    }
}
