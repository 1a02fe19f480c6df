using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos
{
    /// <summary>
    /// Type is a free string. A missing quantity reads as 0.
    /// </summary>
    public class ResourceSupplierDto
    {
        [XmlAttribute(AttributeName = "quantity", Type = typeof (int))]
        public int Quantity { get; set; }

        [XmlAttribute(AttributeName = "type", Type = typeof (string))]
        public string Type { get; set; }
    }
}
