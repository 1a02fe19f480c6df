/*
 * Maps an item placed on a grid, with position, orientation and state as attributes and an
 * optional lock element. The same shape serves both gridItem entries in the initial item config
 * and item entries of an area.
 */
using System;
using System.Xml.Serialization;
using Commons.Models.Settings.Dtos.Locks;
using Commons.Models.Settings.Dtos.Matchers;

namespace Commons.Models.Settings.Dtos.Grids {
    public class InitialItemDto
    {
        /// <summary>
        /// The XML attribute is named clientId, even though the property is named Id.
        /// </summary>
        [XmlAttribute(AttributeName="clientId")]
        public int Id {get; set;}

        [XmlAttribute(AttributeName="code")]
        public int Code {get; set;}

        [XmlAttribute(AttributeName="x")]
        public int X {get; set;}

        [XmlAttribute(AttributeName="y")]
        public int Y {get; set;}

        [XmlAttribute(AttributeName="z")]
        public int Z {get; set;}

        [XmlAttribute(AttributeName="orientation")]
        public string Orientation {get; set;}
        
        [XmlAttribute(AttributeName="stateId")]
        public int StateId {get; set;}

        /// <summary>
        /// A missing boolean attribute reads as false, so an item is neither a game feature nor
        /// fixed in position unless the XML says so.
        /// </summary>
        [XmlAttribute(AttributeName="gameFeature")]
        public bool GameFeature {get; set;}

        [XmlAttribute(AttributeName="fixedPosition")]
        public bool FixedPosition {get; set;}

        [XmlElement(ElementName="lock", Namespace="http://www.calnorex.com/schema/game/lock")]
        public LockDto Lock {get; set;}
    }
}
