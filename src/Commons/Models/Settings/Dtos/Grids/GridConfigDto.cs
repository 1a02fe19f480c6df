/*
 * Root config element of the grid settings. It holds every grid as a repeated grid child element
 * with no wrapper element around them.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Commons.Models.Settings.Dtos.Grids {

    [XmlInclude(typeof(GridConfigDto))]
    [XmlRoot(ElementName="config", Namespace="http://www.calnorex.com/schema/game/grid")]
    public class GridConfigDto {
        [XmlElement(ElementName="grid", Namespace="http://www.calnorex.com/schema/game/grid")]
        public List<GridDefinitionDto> Grids;

        /// <summary>
        /// On writing, this becomes the xsi:schemaLocation attribute with this path by default. A
        /// value present in the XML being read replaces it.
        /// </summary>
        [XmlAttribute(AttributeName="schemaLocation", Namespace="http://www.w3.org/2001/XMLSchema-instance")]
        public string xsiSchemaLocation = "schema/grid-config.xsd";
    }
}
