using System;
using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos.Locks {
    /// <summary>
    /// Codes is kept as one raw string, and nothing here splits it.
    /// </summary>
    public class CanBuyUnlockConditionDto:IUnlockConditionDto
    {
		[XmlAttribute(AttributeName = "type", Type = typeof(String))]
		public String Type { get; set; }

		[XmlAttribute(AttributeName = "codes", Type = typeof(String))]
		public String Codes { get; set; }

    }
}
