using System.Collections.Generic;
using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos.Switches
{
	/// <summary>
	/// Root of the switches file: one switch element per switch.
	/// </summary>
	[XmlRoot(ElementName = "switches", Namespace = "http://www.calnorex.com/schema/game/switch")]
	public class SwitchConfigDto
	{
		[XmlElement(ElementName = "switch", Namespace = "http://www.calnorex.com/schema/game/switch")]
		public List<SwitchDto> Switches;
	}
}
