/*
 * Maps an area element that is anchored at an x,y position and carries optional lists of
 * rectangles and initial items.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Commons.Models.Settings.Dtos.Grids {

    public class AreaDefinitionDto
    {

        [XmlAttribute(AttributeName="x")]
        public int X {get; set;}

        [XmlAttribute(AttributeName="y")]
        public int Y {get; set;}

        /// <summary>
        /// Because IsNullable is true, a null list serializes as a rects element marked xsi:nil
        /// instead of being left out. The items list below behaves the same way.
        /// </summary>
        [XmlArray(ElementName="rects", Namespace="http://www.calnorex.com/schema/game/grid", IsNullable=true)]
        [XmlArrayItem(ElementName="rect", Namespace="http://www.calnorex.com/schema/game/grid")]
        public List<RectDto> Rects;

        [XmlArray(ElementName="items", Namespace="http://www.calnorex.com/schema/game/grid", IsNullable=true)]
        [XmlArrayItem(ElementName="item", Namespace="http://www.calnorex.com/schema/game/grid")]
        public List<InitialItemDto> Items;
        
    }
}
