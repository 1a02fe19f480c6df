/*
 * Root config element for starting content. It holds the items placed on the grid and the items
 * put in stock.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using Commons.Models.Settings.Dtos.Grids;

namespace Commons.Models.Settings.Dtos {

    [XmlInclude(typeof(InitialItemConfigDto))]
    [XmlRoot(ElementName="config", Namespace="http://www.calnorex.com/schema/game/initialitems")]
    public class InitialItemConfigDto {
        [XmlAttribute(AttributeName="schemaLocation", Namespace="http://www.w3.org/2001/XMLSchema-instance")]
        public string xsiSchemaLocation = "schema/initial-items-config.xsd";
    
        /// <summary>
        /// Each gridItem sits inside a grid wrapper element, and each stockItem sits inside a stock
        /// wrapper element. An empty list still writes its empty wrapper element.
        /// </summary>
        [XmlArray(ElementName="grid", Namespace="http://www.calnorex.com/schema/game/initialitems")]
        [XmlArrayItem(ElementName="gridItem")]
        public List<InitialItemDto> InitialItems;
        
        [XmlArray(ElementName="stock", Namespace="http://www.calnorex.com/schema/game/initialitems")]
        [XmlArrayItem(ElementName="stockItem")]
        public List<InitialStockedItemDto> InitialStockedItems;
    }
}
