using System.Xml;
using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos
{
	/// <summary>
	/// Free view data of an item or goal: every attribute is one key and its value, such as
	/// ambientSound="601".
	/// </summary>
	public class DataViewableDto
	{
		[XmlAnyAttribute]
		public XmlAttribute[] Values { get; set; }
	}
}
