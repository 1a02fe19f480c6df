using System.Collections.Generic;
using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos.Items
{
	/// <summary>
	/// The tags of an item, one tag element each (for example "animal").
	/// </summary>
	public class TaggableDto
	{
		[XmlElement(ElementName = "tag", Namespace = "http://www.calnorex.com/schema/game/tag")]
		public List<string> Tags;
	}
}
