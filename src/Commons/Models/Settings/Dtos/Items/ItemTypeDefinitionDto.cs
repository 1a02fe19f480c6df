/*
 * Maps one item type with a name and a path as attributes, a weight, and an optional view element.
 */
using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos.Items {
	public class ItemTypeDefinitionDto {

		public ItemTypeDefinitionDto() {
			// A type with no weight attribute keeps a weight of 1 instead of the int default of 0.
			Weight = 1;
		}

		[XmlAttribute(AttributeName="name")]
		public string Name {get; set;}
		
		[XmlAttribute(AttributeName="path")]
		public string Path {get; set;}

        [XmlElement(ElementName="view", Namespace="http://www.calnorex.com/schema/game/item")]
        public TypeViewDto View{get; set;}

        [XmlAttribute(AttributeName="weight")]
        public int Weight {get; set;}
    }
}
