using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos.Items
{
	/// <summary>
	/// The storage an item is kept in; a missing gameFeature reads as false.
	/// </summary>
	public class StockableDto
	{
		[XmlAttribute(AttributeName = "storage")]
		public string Storage { get; set; }

		[XmlAttribute(AttributeName = "gameFeature")]
		public bool GameFeature { get; set; }
	}
}
