/*
 * Maps a terrain entry of a grid. It has the same position, orientation and state attributes as an
 * initial item, but no flags and no lock.
 */
using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos.Grids {
    public class TerrainItemDto
    {
        /// <summary>
        /// This is read from the clientId attribute, not from id.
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
    }
}
