/*
 * Root of the market configuration XML: a config element whose markets wrapper holds one market
 * element per MarketDto, all in the market schema namespace.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos.Markets
{
    [XmlRoot(ElementName = "config", Namespace = "http://www.calnorex.com/schema/game/market")]
    [XmlInclude(typeof(MarketConfigDto))]
    public class MarketConfigDto
    {
        [XmlArray(ElementName = "markets", Namespace = "http://www.calnorex.com/schema/game/market", IsNullable = false)]
        [XmlArrayItem(ElementName = "market", Namespace = "http://www.calnorex.com/schema/game/market")]
        public List<MarketDto> MarketDtoList;
    }
}
