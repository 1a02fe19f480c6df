using System.Xml.Serialization;
using Commons.Models.Settings.Dtos.TradeValues;

namespace Commons.Models.Settings.Dtos {
	/// <summary>
	/// One way to pay for a lock or item: its name and its price.
	/// </summary>
	public class BuyMethodDto {
		[XmlAttribute(AttributeName = "name")]
		public string Name { get; set; }

		[XmlElement(ElementName = "cost", Namespace = "http://www.calnorex.com/schema/game/tradevalue")]
		public CostDto Cost { get; set; }
	}
}
