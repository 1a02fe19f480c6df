/*
 * Root config element of the item settings. It holds three wrapped lists, all in the item
 * namespace: item types, item definitions and collision entries.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Commons.Models.Settings.Dtos.Items {
	[XmlInclude(typeof(ItemConfigDto))]
	[XmlRoot(ElementName="config", Namespace="http://www.calnorex.com/schema/game/item")]
	public class ItemConfigDto {
		/// <summary>
		/// On writing, this becomes xsi:schemaLocation with this path, unless the XML that was read
		/// gave another value.
		/// </summary>
		[XmlAttribute(AttributeName="schemaLocation", Namespace="http://www.w3.org/2001/XMLSchema-instance")]
		public string xsiSchemaLocation = "schema/item-config.xsd";
	
		[XmlArray(ElementName="types", Namespace="http://www.calnorex.com/schema/game/item")]
		[XmlArrayItem(ElementName="type", Namespace="http://www.calnorex.com/schema/game/item")]
		public List<ItemTypeDefinitionDto> ItemTypes;
		
		/// <summary>
		/// Because IsNullable is false, a null list writes no items element at all. Collisions
		/// behave the same way.
		/// </summary>
		[XmlArray(ElementName="items", Namespace="http://www.calnorex.com/schema/game/item", IsNullable=false)]
		[XmlArrayItem(ElementName="item", Namespace="http://www.calnorex.com/schema/game/item")]
		public List<ItemDefinitionDto> Items;

        [XmlArray(ElementName="collisions", Namespace="http://www.calnorex.com/schema/game/item", IsNullable=false)]
        [XmlArrayItem(ElementName="collision", Namespace="http://www.calnorex.com/schema/game/item")]
        public List<CollisionDto> Collisions;
	}
}
