using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos.Grids {
    /// <summary>
    /// One terrain tile of a grid. It has the same position and state attributes as an initial
    /// item, but no lock or flags.
    /// </summary>
    public class TerrainItemDto
    {
        /// <summary>
        /// Property Id maps to the clientId attribute.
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
    }
}
