using System.Xml.Serialization;
using Commons.Models.Settings.Dtos.Locks;

namespace Commons.Models.Settings.Dtos.Switches
{
	/// <summary>
	/// A switch: its name, whether it is enabled (default true) and an optional lock.
	/// </summary>
	public class SwitchDto
	{
		public SwitchDto()
		{
			Enabled = true;
		}

		[XmlAttribute(AttributeName = "name")]
		public string Name { get; set; }

		[XmlAttribute(AttributeName = "enabled")]
		public bool Enabled { get; set; }

		[XmlElement(ElementName = "lock", Namespace = "http://www.calnorex.com/schema/game/lock")]
		public LockDto Lock { get; set; }
	}
}
