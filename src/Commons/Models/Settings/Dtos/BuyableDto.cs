using System.Collections.Generic;
using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos {
	/// <summary>
	/// The buyable element of a lock or item: the ways to pay for it, one buyMethod element each.
	/// </summary>
	public class BuyableDto {
		[XmlElement(ElementName = "buyMethod", Namespace = "http://www.calnorex.com/schema/game/commerce")]
		public List<BuyMethodDto> BuyMethods;
	}
}
