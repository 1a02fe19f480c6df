/*
 * Maps the expansions element. Its expansion children appear directly inside it with no wrapper,
 * because the list uses XmlElement rather than XmlArray; the default width and length are
 * attributes.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Commons.Models.Settings.Dtos.Grids {
    public class ExpansionsDto
    {
        [XmlElement(ElementName="expansion", Namespace="http://www.calnorex.com/schema/game/grid")]
        public List<ExpansionDefinitionDto> Expansions;

        [XmlAttribute(AttributeName="defaultWidth")]
        public int DefaultWidth {get; set;}

        [XmlAttribute(AttributeName="defaultLength")]
        public int DefaultLength {get; set;}

    }
}
