using System.Xml.Serialization;
using Commons.Models.Settings.Dtos.Locks;

namespace Commons.Models.Settings.Dtos.TradeValues
{
	/// <summary>
	/// A reward: amount units of one user stat (coins, credits, xp, ...), given when its lock is open.
	/// </summary>
	public class RewardDto
	{
		[XmlAttribute(AttributeName = "stat")]
		public string Stat { get; set; }

		[XmlAttribute(AttributeName = "amount")]
		public int Amount { get; set; }

		[XmlElement(ElementName = "lock", Namespace = "http://www.calnorex.com/schema/game/lock")]
		public LockDto Lock { get; set; }
	}
}
