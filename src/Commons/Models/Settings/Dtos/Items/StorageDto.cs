using System.Xml.Serialization;
using Commons.Models.Settings.Dtos.Locks;

namespace Commons.Models.Settings.Dtos.Items
{
	/// <summary>
	/// A storage an item holds, with the code of its capacity limit and an optional lock.
	/// </summary>
	public class StorageDto
	{
		[XmlAttribute(AttributeName = "name")]
		public string Name { get; set; }

		[XmlAttribute(AttributeName = "capacityLimitCode")]
		public int CapacityLimitCode { get; set; }

		[XmlElement(ElementName = "lock", Namespace = "http://www.calnorex.com/schema/game/lock")]
		public LockDto Lock { get; set; }
	}
}
