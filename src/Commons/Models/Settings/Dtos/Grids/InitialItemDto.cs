using System;
using System.Xml.Serialization;
using Commons.Models.Settings.Dtos.Locks;
using Commons.Models.Settings.Dtos.Matchers;

namespace Commons.Models.Settings.Dtos.Grids {
    /// <summary>
    /// An item placed at start, with code, x/y/z position, orientation, state and an optional lock.
    /// </summary>
    public class InitialItemDto
    {
        /// <summary>
        /// The XML attribute is clientId, and renaming this property does not change that name.
        /// </summary>
        [XmlAttribute(AttributeName="clientId", Type=typeof(int))]
        public int Id {get; set;}

        [XmlAttribute(AttributeName="code", Type=typeof(int))]
        public int Code {get; set;}

        [XmlAttribute(AttributeName="x", Type=typeof(int))]
        public int X {get; set;}

        [XmlAttribute(AttributeName="y", Type=typeof(int))]
        public int Y {get; set;}

        [XmlAttribute(AttributeName="z", Type=typeof(int))]
        public int Z {get; set;}

        [XmlAttribute(AttributeName="orientation", Type=typeof(string))]
        public string Orientation {get; set;}
        
        [XmlAttribute(AttributeName="stateId", Type=typeof(int))]
        public int StateId {get; set;}

        /// <summary>
        /// A missing gameFeature or fixedPosition reads as false. Values other than true, false, 1
        /// or 0 make deserialization fail.
        /// </summary>
        [XmlAttribute(AttributeName="gameFeature", Type=typeof(bool))]
        public bool GameFeature {get; set;}

        [XmlAttribute(AttributeName="fixedPosition", Type=typeof(bool))]
        public bool FixedPosition {get; set;}

        [XmlElement(ElementName="lock", Namespace="http://www.calnorex.com/schema/game/lock")]
        public LockDto Lock {get; set;}
    }
}
