/*
 * Maps one expansion element: a code attribute, plus a buyable element and the area it adds, both
 * as child elements in their own namespaces.
 */
using System;
using System.Xml.Serialization;
using Commons.Models.Settings.Dtos.Matchers;

namespace Commons.Models.Settings.Dtos.Grids {
    public class ExpansionDefinitionDto
    {
        [XmlAttribute(AttributeName="code")]
        public int Code {get; set;}

        [XmlElement(ElementName="buyable", Namespace="http://www.calnorex.com/schema/game/commerce")]
        public BuyableDto Buyable {get; set;}

        [XmlElement(ElementName="area", Namespace="http://www.calnorex.com/schema/game/grid")]
        public AreaDefinitionDto Area {get; set;}
    }
}
