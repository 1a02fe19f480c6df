using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos.Grids {
    /// <summary>
    /// One rectangle of an area, placed by X, Y and sized by Width, Length.
    /// </summary>
    public class RectDto
    {
        [XmlAttribute(AttributeName="x", Type=typeof(int?))]
        public int? X {get; set;}
        
        [XmlAttribute(AttributeName="y", Type=typeof(int?))]
        public int? Y {get; set;}
        
        [XmlAttribute(AttributeName="width", Type=typeof(int?))]
        public int? Width {get; set;}

        [XmlAttribute(AttributeName="length", Type=typeof(int?))]
        public int? Length {get; set;}
        
        /// <summary>
        /// All four start null, so a value never set can be told apart from 0.
        /// </summary>
        public RectDto ()
        {
            X = null;
            Y = null;
            Width = null;
            Length = null;
        }
    }
}
