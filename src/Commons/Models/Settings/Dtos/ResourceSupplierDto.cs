/*
 * A quantity with a type string, both read from attributes.
 */
using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos
{
    public class ResourceSupplierDto
    {
        [XmlAttribute(AttributeName = "quantity")]
        public int Quantity { get; set; }

        [XmlAttribute(AttributeName = "type")]
        public string Type { get; set; }
    }
}
