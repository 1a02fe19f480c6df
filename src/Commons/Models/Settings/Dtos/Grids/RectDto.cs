using System.Xml;
using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos.Grids {
    /// <summary>
    /// One rectangle of an area, placed by X, Y and sized by Width, Length.
    /// </summary>
    public class RectDto
    {
        [XmlIgnore]
        public int? X {get; set;}

        /// <summary>
        /// The x attribute as written, since .NET's XmlSerializer reads no nullable attribute.
        /// </summary>
        [XmlAttribute(AttributeName="x")]
        public string XText
        {
            get { return X.HasValue ? XmlConvert.ToString(X.Value) : null; }
            set { X = XmlConvert.ToInt32(value); }
        }
        
        [XmlIgnore]
        public int? Y {get; set;}

        /// <summary>
        /// The y attribute as written, since .NET's XmlSerializer reads no nullable attribute.
        /// </summary>
        [XmlAttribute(AttributeName="y")]
        public string YText
        {
            get { return Y.HasValue ? XmlConvert.ToString(Y.Value) : null; }
            set { Y = XmlConvert.ToInt32(value); }
        }
        
        [XmlIgnore]
        public int? Width {get; set;}

        /// <summary>
        /// The width attribute as written, since .NET's XmlSerializer reads no nullable attribute.
        /// </summary>
        [XmlAttribute(AttributeName="width")]
        public string WidthText
        {
            get { return Width.HasValue ? XmlConvert.ToString(Width.Value) : null; }
            set { Width = XmlConvert.ToInt32(value); }
        }

        [XmlIgnore]
        public int? Length {get; set;}

        /// <summary>
        /// The length attribute as written, since .NET's XmlSerializer reads no nullable attribute.
        /// </summary>
        [XmlAttribute(AttributeName="length")]
        public string LengthText
        {
            get { return Length.HasValue ? XmlConvert.ToString(Length.Value) : null; }
            set { Length = XmlConvert.ToInt32(value); }
        }
        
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
