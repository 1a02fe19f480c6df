/*
 * Holds one unlock condition read from the type and codes attributes, both kept as raw strings
 * with no parsing here.
 */
using System;
using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos.Locks {
    public class CanBuyUnlockConditionDto:IUnlockConditionDto
    {
		[XmlAttribute(AttributeName = "type")]
		public String Type { get; set; }

		[XmlAttribute(AttributeName = "codes")]
		public String Codes { get; set; }

    }
}
