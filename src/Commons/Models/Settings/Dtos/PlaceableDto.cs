/*
 * Placement settings for a grid item: collision text, footprint size, four behaviour flags and
 * stack limits from the grid namespace.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos
{
    public class PlaceableDto
    {
        /// <summary>
        /// The backing fields set the values used when an attribute is missing. moveable and
        /// rotatable default to true, and multiplace and clientIgnoreNPC default to false.
        /// </summary>
        protected bool moveable = true,
                                  rotatable = true,
                                  multiplace,
                                  clientIgnoreNPC;

        [XmlAttribute(AttributeName = "collision")]
        public string Collision { get; set; }

        /// <summary>
        /// Length and Width read as 0 when absent.
        /// </summary>
        [XmlAttribute(AttributeName = "length")]
        public int Length { get; set; }

        [XmlAttribute(AttributeName = "width")]
        public int Width { get; set; }

        /// <summary>
        /// If XmlSerializer finds the attribute, the setter overwrites the true default. For
        /// example, moveable="false" gives false.
        /// </summary>
        [XmlAttribute(AttributeName = "moveable")]
        public bool Moveable
        {
            get{ return moveable;} 
            set { moveable = value;}
        }

        [XmlAttribute(AttributeName = "rotatable")]
        public bool Rotatable
        {
            get { return rotatable; }
            set { rotatable = value; }
        }

        [XmlAttribute(AttributeName = "multiplace")]
        public bool Multiplace
        {
            get { return multiplace; }
                set { multiplace = value; }
        }

        [XmlAttribute(AttributeName = "clientIgnoreNPC")]
        public bool ClientIgnoreNPC
        {
            get { return clientIgnoreNPC; }
            set { clientIgnoreNPC = value; }
        }

        /// <summary>
        /// stackLimit elements come straight under this element, in the grid namespace.
        /// </summary>
        [XmlElement(ElementName = "stackLimit", Namespace = "http://www.calnorex.com/schema/game/grid")]
        public List<StackLimitDto> StackLimits;
    }

}
