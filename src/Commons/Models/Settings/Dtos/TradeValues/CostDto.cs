using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos.TradeValues
{
	/// <summary>
	/// A cost: amount units of one user stat (coins, credits, xp, ...).
	/// </summary>
	public class CostDto
	{
		[XmlAttribute(AttributeName = "stat")]
		public string Stat { get; set; }

		[XmlAttribute(AttributeName = "amount")]
		public int Amount { get; set; }
	}
}
