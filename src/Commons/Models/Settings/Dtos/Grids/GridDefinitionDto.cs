/*
 * Maps one grid element: its code and its width-by-length size as attributes, a starting area, a
 * wrapped list of terrain entries and an expansions element.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using Commons.Models.Settings.Dtos.Matchers;

namespace Commons.Models.Settings.Dtos.Grids {
    public class GridDefinitionDto
    {
        [XmlAttribute(AttributeName="code")]
        public int Code {get; set;}
        
        [XmlAttribute(AttributeName="width")]
        public int Width {get; set;}

        [XmlAttribute(AttributeName="length")]
        public int Length {get; set;}

        [XmlElement(ElementName="area", Namespace="http://www.calnorex.com/schema/game/grid")]
        public AreaDefinitionDto Area {get; set;}

        [XmlArray(ElementName="terrains", Namespace="http://www.calnorex.com/schema/game/grid")]
        [XmlArrayItem(ElementName="terrain", Namespace="http://www.calnorex.com/schema/game/grid")]
        public List<TerrainItemDto> Terrains;

        /// <summary>
        /// Unlike Terrains, this is a single element object, and that object itself holds the
        /// repeated expansion children and the default size.
        /// </summary>
        [XmlElement(ElementName="expansions", Namespace="http://www.calnorex.com/schema/game/grid")]
        public ExpansionsDto Expansions {get; set;}
    }
}
