/*
 * Maps one stockItem entry: an item code and how many of that item start in stock, both read as
 * integers.
 */
using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos {
    public class InitialStockedItemDto
    {
        [XmlAttribute(AttributeName="code", Type=typeof(int))]
        public int Code {get; set;}
        
        [XmlAttribute(AttributeName="quantity", Type=typeof(int))]
        public int Quantity {get; set;}
        
    }
}
